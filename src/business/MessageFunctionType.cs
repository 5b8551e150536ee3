/*
 * Names forty function messages, MessageFunction1 to MessageFunction40, and gives each member the
 * number written in its name. MessageUserType follows the same pattern for its seven user
 * messages.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum MessageFunctionType {
        /// <summary>
        /// Numbering starts at 1, so 0, the default of an unset field, matches no member, while
        /// casting n gives MessageFunctionn, e.g. 12 gives MessageFunction12.
        /// </summary>
        MessageFunction1 = 1,
        MessageFunction2 = 2,
        MessageFunction3 = 3,
        MessageFunction4 = 4,
        MessageFunction5 = 5,
        MessageFunction6 = 6,
        MessageFunction7 = 7,
        MessageFunction8 = 8,
        MessageFunction9 = 9,
        MessageFunction10 = 10,
        MessageFunction11 = 11,
        MessageFunction12 = 12,
        MessageFunction13 = 13,
        MessageFunction14 = 14,
        MessageFunction15 = 15,
        MessageFunction16 = 16,
        MessageFunction17 = 17,
        MessageFunction18 = 18,
        MessageFunction19 = 19,
        MessageFunction20 = 20,
        MessageFunction21 = 21,
        MessageFunction22 = 22,
        MessageFunction23 = 23,
        MessageFunction24 = 24,
        MessageFunction25 = 25,
        MessageFunction26 = 26,
        MessageFunction27 = 27,
        MessageFunction28 = 28,
        MessageFunction29 = 29,
        MessageFunction30 = 30,
        MessageFunction31 = 31,
        MessageFunction32 = 32,
        MessageFunction33 = 33,
        MessageFunction34 = 34,
        MessageFunction35 = 35,
        MessageFunction36 = 36,
        MessageFunction37 = 37,
        MessageFunction38 = 38,
        MessageFunction39 = 39,
        MessageFunction40 = 40
    }
}

/*
 * Kind of message configured: user, system or function; User is default.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum TypeMessageConfigurantion {
        User,
        System,
        Function
    }
}

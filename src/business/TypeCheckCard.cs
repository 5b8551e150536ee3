/*
 * Card number check: none, modulo 11 or modulo 10; NoCheck is default.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum TypeCheckCard
    {
        NoCheck,
        Modulo11,
        Modulo10
    }
}

/*
 * Three working kinds: Weekly (default 0), Monthly and Periodic.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum TypeWorking {
        Weekly,
        Monthly,
        Periodic
    }
}

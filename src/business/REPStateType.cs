/*
 * REP state, normal or maintenance; NormalOperation is the default.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum REPStateType {
        NormalOperation,
        Maintenance
    }
}

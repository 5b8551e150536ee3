/*
 * Access identified by credential or by PIS; Credential is the default.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    public enum EPrintPointAccessType {
        Credential,
        PIS
    }
}

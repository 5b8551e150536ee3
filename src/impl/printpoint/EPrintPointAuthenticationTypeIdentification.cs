/*
 * Identification allows only two authentication modes: none or password.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    public enum EPrintPointAuthenticationTypeIdentification {
        NoAuthentication,
        OnlyPassword
    }
}

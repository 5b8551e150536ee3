/*
 * Biometric check applied always or partially; Always is default 0.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    public enum EPrintPointBiometricAuthenticationType {
        Always,
        Partial
    }
}

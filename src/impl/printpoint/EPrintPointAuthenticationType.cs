/*
 * Five authentication modes valued 0 to 4: none, password, biometrics, either, both.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    public enum EPrintPointAuthenticationType {
        NoAuthentication,
        OnlyPassword,
        OnlyBiometrics,
        BiometricOrPassword,
        BiometricAndPassword
    }
}

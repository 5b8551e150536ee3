/*
 * Per-device test outcome; NotTested is 0, the default value.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum EPrintPointHardwareTestResultType
    {
        NotTested,
        OK,
        Error
    }
}

/*
 * Ten members valued 0 to 9, left ones first, matching TypeDedoDigital's member order.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    public enum EFingerPrintType {
        LeftMinimo,
        LeftRing,
        MiddleLeft,
        LeftIndicator,
        LeftThumb,
        RightMinimo,
        RightRing,
        MiddleRight,
        RightIndicator,
        RightThumb
    }
}

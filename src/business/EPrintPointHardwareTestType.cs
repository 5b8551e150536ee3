/*
 * Two test kinds, Maker 1 and Receptor 2; 0 has no name.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum EPrintPointHardwareTestType
    {
        Maker = 1,
        Receptor = 2
    }
}

/*
 * Three advance sizes: Small 0, Medium 1 and Long 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    public enum EPrintPointAdvanceSizeType {
        Small,
        Medium,
        Long
    }
}

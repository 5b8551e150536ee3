/*
 * Two-state flag: RIM generation either idle or in progress.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum RIMGenerationType {
        NotGenerating,
        Generating,
    }
}

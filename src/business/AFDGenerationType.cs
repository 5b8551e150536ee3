/*
 * Two-state flag: AFD generation either idle or in progress.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum AFDGenerationType {
        NotGenerating,
        Generating,
    }
}

/*
 * Backup collect scope: by date or total; ByDate is the default 0.
 */
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl {
    public enum GenericStartBackupCollectType {
        ByDate,
        Total

    }
}

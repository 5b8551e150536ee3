/*
 * Builds the fixed four-byte payload of the start-backup-collect command. The caller sets the
 * backup type and start date, GetData packs them, and GetSize reports 4.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Four-byte payload: the backup type, then the start day, month and year (two digits), each
    /// in BCD; the date bytes stay zero for a Total backup.
    /// </summary>
    internal class GenericStartBackupCollectMessage : AbstractMessage
    {
        public const int GENERIC_START_BACKUP_COLLECT_SIZE = 4;

        private GenericStartBackupCollectType genericStartBackupCollectType;
        private DateTime startDate;

        public GenericStartBackupCollectType GenericStartBackupCollectType
        {
            get { return genericStartBackupCollectType; }
            set { genericStartBackupCollectType = value; }
        }

        public DateTime StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        public GenericStartBackupCollectMessage()
            : base(MessageType.StartBackupCollect)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_START_BACKUP_COLLECT_SIZE];

            // Byte 0 carries the enum's numeric value unchanged.
            data[0] = (byte)genericStartBackupCollectType;
            // For any type other than ByDate, bytes 1-3 stay zero, because a new byte array starts
            // zero-filled and StartDate is ignored.
            if (genericStartBackupCollectType == GenericStartBackupCollectType.ByDate)
            {
                // Only the first byte of each BCD conversion is kept. Day and month never exceed
                // two digits, so one byte is enough.
                data[1] = Util.Int64ToBCD(startDate.Day)[0];
                data[2] = Util.Int64ToBCD(startDate.Month)[0];
                // The year is sent as two digits counted from 2000, so 2024 gives 24.
                data[3] = Util.Int64ToBCD(startDate.Year - 2000)[0];
            }

            return data;
        }

        public override int GetSize()
        {
            return GENERIC_START_BACKUP_COLLECT_SIZE;
        }
    }
}

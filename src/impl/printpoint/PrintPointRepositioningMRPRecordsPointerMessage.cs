/*
 * Builds the payload that repositions a record pointer in one of three modes: Total, Date or NSR.
 * The constructor starts in Total mode, and setting Date or NSR switches the mode, so the last
 * setter called wins. GetData and GetSize branch on the same mode, which keeps the payload length
 * and the reported size in step.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointRepositioningMRPRecordsPointerMessage : AbstractMessage
    {
        #region Atributos de Classe

        public const int DATE_SIZE = 4;
        public const int NSR_SIZE = 6;
        public const int TOTAL_SIZE = 1;

        private DateTime _date;
        private String _nsr;
        private RepositioningMRPRecordsPointerType _repositioningMRPRecordsPointerType;

        #endregion

        #region Propriedades

        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                _repositioningMRPRecordsPointerType = RepositioningMRPRecordsPointerType.Date;
            }
        }

        public String NSR
        {
            get { return _nsr; }
            set
            {
                // The NSR is padded with zeros to 10 characters and then cut to the first 10. For
                // example, "123" becomes "0000000123". A null value throws NullReferenceException.
                _nsr = value.PadLeft(10, char.Parse("0")).Substring(0, 10);
                _repositioningMRPRecordsPointerType = RepositioningMRPRecordsPointerType.NSR;
            }
        }

        #endregion

        #region Metodos de Instancia

        public PrintPointRepositioningMRPRecordsPointerMessage()
            : base(MessageType.RepositioningMRPRecordsPointer)
        {
            _repositioningMRPRecordsPointerType = RepositioningMRPRecordsPointerType.Total;
        }

        /// <summary>
        /// The first byte is always the mode's numeric value, BCD-encoded. Any other mode value
        /// returns an empty array, which matches GetSize returning 0.
        /// </summary>
        public override byte[] GetData()
        {
            byte[] data = new byte[0],
                   auxBytes;

            string prefix;

            if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Total)
            {
                data = new byte[TOTAL_SIZE];
                data[0] = Util.Int64ToBCD(long.Parse(((byte)_repositioningMRPRecordsPointerType).ToString()))[0];
            }
            else if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Date)
            {
                data = new byte[DATE_SIZE];
                data[0] = Util.Int64ToBCD(long.Parse(((byte)_repositioningMRPRecordsPointerType).ToString()))[0];
                // Only element 0 of each BCD conversion is kept, so day, month and year occupy one
                // byte each.
                data[1] = Util.Int64ToBCD(Date.Day)[0];
                data[2] = Util.Int64ToBCD(Date.Month)[0];
                data[3] = Util.Int64ToBCD(Date.Year)[0];
            }
            else if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.NSR)
            {
                // The "99" prefix stops long.Parse from dropping the NSR's leading zeros, so the
                // number always has 12 digits. For example, "0000000123" becomes 990000000123.
                prefix = "99";
                auxBytes = new byte[NSR_SIZE];

                data = new byte[NSR_SIZE];

                data[0] = Util.Int64ToBCD(long.Parse(((byte)_repositioningMRPRecordsPointerType).ToString()))[0];

                auxBytes = Util.Int64ToBCD(long.Parse(prefix + _nsr));

                // Only the converted bytes at indices 0 to 4 are copied, in reverse order, into
                // the five bytes after the mode byte.
                data[1] = auxBytes[4];
                data[2] = auxBytes[3];
                data[3] = auxBytes[2];
                data[4] = auxBytes[1];
                data[5] = auxBytes[0];
            }

            return data;
        }

        public override int GetSize()
        {
            if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Total)
                return TOTAL_SIZE;
            else if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.Date)
                return DATE_SIZE;
            else if (_repositioningMRPRecordsPointerType == RepositioningMRPRecordsPointerType.NSR)
                return NSR_SIZE;
            else
                return 0;
        }

        #endregion
    }
}

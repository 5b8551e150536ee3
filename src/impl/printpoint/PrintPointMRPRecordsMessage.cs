using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Asks for MRP records. The filter follows the property set last: Pointer (default), Date or
    /// NSR. Payload: the filter in BCD, one byte (1 or 0) per record type, in type order 2 to 5,
    /// then the start: nothing, the date (day, month, two-digit year) or the 10-digit NSR in five
    /// BCD bytes, most significant first.
    /// </summary>
    internal class PrintPointMRPRecordsMessage : AbstractMessage
    {
        #region Atributos de Classe

        private const int FIXED_SIZE = 5;
        private const int DATE_SIZE = 3;
        private const int NSR_SIZE = 5;

        private DateTime _date;
        private String _nsr;
        private bool _inquiryChangeCompanyIdentification;
        private bool _inquiryChangeEmployed;
        private bool _inquiryRegistrationMarkingPoint;
        private bool _inquirySettingRealTimeClock;
        private EPrintPointMainMRPRecordsFilter _filter;

        #endregion

        #region Propriedades

        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                _filter = EPrintPointMainMRPRecordsFilter.Date;
            }
        }

        public String NSR
        {
            get { return _nsr; }
            set
            {
                // Zero-padded to 10 digits and truncated to its first 10 characters.
                _nsr = value.PadLeft(10, char.Parse("0")).Substring(0, 10);
                _filter = EPrintPointMainMRPRecordsFilter.NSR;
            }
        }

        public bool InquiryChangeCompanyIdentification
        {
            get { return _inquiryChangeCompanyIdentification; }
            set { _inquiryChangeCompanyIdentification = value; }
        }

        public bool InquiryChangeEmployed
        {
            get { return _inquiryChangeEmployed; }
            set { _inquiryChangeEmployed = value; }
        }

        public bool InquiryRegistrationMarkingPoint
        {
            get { return _inquiryRegistrationMarkingPoint; }
            set { _inquiryRegistrationMarkingPoint = value; }
        }

        public bool InquirySettingRealTimeClock
        {
            get { return _inquirySettingRealTimeClock; }
            set { _inquirySettingRealTimeClock = value; }
        }

        #endregion

        #region Metodos de Instancia

        public PrintPointMRPRecordsMessage()
            : base(MessageType.InquiryMRPRegisters)
        {
            _filter = EPrintPointMainMRPRecordsFilter.Pointer;
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];
            byte[] auxBytes;
            int index = 0;

            data[index++] = Util.Int64ToBCD((byte)_filter)[0];

            // Record types 2 (ChangeCompanyIdentification) to 5 (ChangeEmployed).
            data[index++] = (byte)(_inquiryChangeCompanyIdentification ? 1 : 0);
            data[index++] = (byte)(_inquiryRegistrationMarkingPoint ? 1 : 0);
            data[index++] = (byte)(_inquirySettingRealTimeClock ? 1 : 0);
            data[index++] = (byte)(_inquiryChangeEmployed ? 1 : 0);

            if (_filter == EPrintPointMainMRPRecordsFilter.Date)
            {
                data[index++] = Util.Int64ToBCD(_date.Day)[0];
                data[index++] = Util.Int64ToBCD(_date.Month)[0];
                // Only the last two digits of the year, as in the pointer repositioning.
                data[index++] = Util.Int64ToBCD(_date.Year)[0];
            }
            else if (_filter == EPrintPointMainMRPRecordsFilter.NSR)
            {
                // "99" plus the 10-digit NSR; the "99" byte (index 5) is not sent.
                auxBytes = Util.Int64ToBCD(long.Parse("99" + _nsr));
                data[index++] = auxBytes[4];
                data[index++] = auxBytes[3];
                data[index++] = auxBytes[2];
                data[index++] = auxBytes[1];
                data[index++] = auxBytes[0];
            }

            return data;
        }

        public override int GetSize()
        {
            if (_filter == EPrintPointMainMRPRecordsFilter.Date)
                return FIXED_SIZE + DATE_SIZE;
            else if (_filter == EPrintPointMainMRPRecordsFilter.NSR)
                return FIXED_SIZE + NSR_SIZE;
            else
                return FIXED_SIZE;
        }

        #endregion
    }
}

/*
 * Decodes a device reply that holds the REP serial number and the serial number plate. The
 * constructor reads them from the first 15 bytes, reverses each group and decodes it as BCD into a
 * decimal string. The object is only read, so GetData and GetSize throw.
 */
using System;
using System.Linq;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("8417DA43-D252-4f79-9F2A-21B924D386B1")]
    public class PrintPointInquirySerialNumberOfREPAndMemoryResponse : AbstractMessage
    {
        #region Private Fields

        private String _serialNumber;
        private String _serialNumberPlate;

        #endregion

        #region Public Properties

        public String SerialNumber
        {
            get { return this._serialNumber; }
        }

        public String SerialNumberPlate
        {
            get { return this._serialNumberPlate; }
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// data must hold at least 15 bytes; a shorter array throws IndexOutOfRangeException in the
        /// copy loops.
        /// </summary>
        internal PrintPointInquirySerialNumberOfREPAndMemoryResponse(byte[] data)
        {
            int i;
            byte[] ser = new byte[9];
            byte[] sern = new byte[6];
            
            for(i = 0; i < 9; i++)
            {
                ser[i] = data[i];
            }
            for (i = 9; i < 15; i++)
            {
                sern[i-9] = data[i];
            }

            // Each group is reversed before decoding, so the last received byte is the first one
            // passed to Util.BCDtoInt64.
            Array.Reverse(ser);
            Array.Reverse(sern);

            // Converting through a long drops any leading zeros from the decoded number.
            this._serialNumber = Util.BCDtoInt64(ser).ToString();
            this._serialNumberPlate = Util.BCDtoInt64(sern).ToString();
        }

        #endregion

        #region Protected Methods

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }

        public override int GetSize()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Public Methods

        public override string ToString()
        {
            String str = "InquirySerialNumberOfREPAndMemoryResponse";
            str += "\nSerial Number: " + this._serialNumber;
            str += "\nSerial Number Plate: " + this._serialNumberPlate;
            return str;
        }

        #endregion
    }
}

/*
 * Decodes the fixed 52-byte status reply into the inherited status properties: check type,
 * denied-access flag, device date and time, firmware version and four record and card-list
 * counters. Numeric fields are BCD, and multi-byte ones are copied into small arrays in reverse
 * byte order before decoding. GetData throws, and the parameterless constructor leaves every
 * property at its default.
 */
using System;
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("0395C187-7E52-49a5-A22C-537504A2E1D2")]
    public class BioPointStatusMessage : AbstractStatusMessage
    {
        public const int BIOPOINT_STATUS_MESSAGE_SIZE = 52;

        public BioPointStatusMessage(byte[] data)
        {
            // A null array or any other length throws NotSupportedException before any byte is
            // read, so every fixed index below is in range.
            if (data == null || data.Length != BIOPOINT_STATUS_MESSAGE_SIZE)
            {
                throw new NotSupportedException();
            }

            this.CheckType = data[16];
            // Only a byte of exactly 1 means true; any other value gives false.
            this.RecordDeniedAccess = (data[50] == 1) ? true : false;

            byte[] dayOfMonthTemp = new byte[1];
            byte[] monthOfYearTemp = new byte[1];
            byte[] yearTemp = new byte[1];
            byte[] hourTemp = new byte[1];
            byte[] minuteTemp = new byte[1];

            yearTemp[0] = data[19];
            monthOfYearTemp[0] = data[18];
            dayOfMonthTemp[0] = data[17];
            hourTemp[0] = data[20];
            minuteTemp[0] = data[21];
            // The year byte holds two digits, so 2000 is added, and seconds are not carried, so
            // they are set to 0. Decoded values outside valid ranges make the DateTime constructor
            // throw ArgumentOutOfRangeException.
            this.Date = new DateTime((((int)Util.BCDtoInt32(yearTemp)) + 2000), (int)Util.BCDtoInt32(monthOfYearTemp), (int)Util.BCDtoInt32(dayOfMonthTemp), (int)Util.BCDtoInt32(hourTemp), (int)Util.BCDtoInt32(minuteTemp), 0);

            byte[] firmwareVersionArray = new byte[2];
            firmwareVersionArray[1] = data[0];
            firmwareVersionArray[0] = data[1];
            this.FirmwareVersion = Util.BCDtoInt32(firmwareVersionArray).ToString();
                        
            // Four three-byte counters sit at offsets 2-4, 5-7, 8-10 and 11-13. sizesTemp can be
            // reused for all of them because every pass overwrites all three bytes.
            byte[] sizesTemp = new byte[3];
            sizesTemp[0] = data[4];
            sizesTemp[1] = data[3];
            sizesTemp[2] = data[2];
            this.RecordsSize = Util.BCDtoInt32(sizesTemp);
            
            sizesTemp[0] = data[7];
            sizesTemp[1] = data[6];
            sizesTemp[2] = data[5];
            this.RecordsCount = Util.BCDtoInt32(sizesTemp);

            sizesTemp[0] = data[10];
            sizesTemp[1] = data[9];
            sizesTemp[2] = data[8];
            this.CardListSize = Util.BCDtoInt32(sizesTemp);

            sizesTemp[0] = data[13];
            sizesTemp[1] = data[12];
            sizesTemp[2] = data[11];
            this.CardsInList = Util.BCDtoInt32(sizesTemp);
        }

        public BioPointStatusMessage()
        {
            // nao implementado, apenas para facilitar
        }

        public override int GetSize()
        {
            return BIOPOINT_STATUS_MESSAGE_SIZE;
        }

        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }
    }
}

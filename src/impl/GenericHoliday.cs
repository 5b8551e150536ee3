/*
 * Encodes one holiday as its day and its month, each as a single BCD byte, so 25 December gives
 * 0x25 0x12.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Two-byte payload: the day, then the month, each in BCD.
    /// </summary>
    internal class GenericHoliday : AbstractMessage
    {
        public const int GENERIC_HOLIDAY_SIZE = 2;

        private byte day;
        private byte month;

        public byte Day
        {
            get { return day; }
            set { day = value; }
        }

        public byte Month
        {
            get { return month; }
            set { month = value; }
        }

        public GenericHoliday()
            : base(MessageType.Holiday)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_HOLIDAY_SIZE];
            // Index 0 holds the two lowest BCD digits, which is enough for any day or month
            // number. A value of 100 or more would lose its hundreds digit.
            data[0] = Util.Int64ToBCD(day)[0];
            data[1] = Util.Int64ToBCD(month)[0];
            return data;
        }

        public override int GetSize()
        {
            return GENERIC_HOLIDAY_SIZE;
        }
    }
}

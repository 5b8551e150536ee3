using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    class MiniPointSetDateMessage : AbstractMessage
    {
        public const int SET_DATE_MESSAGE_SIZE = 7;

        private DateTime date;

        /// <summary>
        /// Keeps the given date as it is; GetData reads it only when the message is built.
        /// </summary>
        public MiniPointSetDateMessage(DateTime date)
        {
            this.date = date;
        }

        /// <summary>
        /// Constructor that receives the current System date.
        /// </summary>
        public MiniPointSetDateMessage()
        {
            date = DateTime.Now;
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Builds the seven bytes of the date message sent to the Watch.
        /// </summary>
        public override byte[] GetData()
        {
            // Layout is day, month, year, weekday, hour, minute, second, one byte each.
            byte[] data = new byte[SET_DATE_MESSAGE_SIZE];

            //SEE here) Day in BCD at the first byte
            data[0] = Util.Int64ToBCD(date.Day)[0];
            //SEE here) Month in BCD at the second byte
            data[1] = Util.Int64ToBCD(date.Month)[0];
            //SEE here) Year in BCD at the thid byte
            data[2] = Util.Int64ToBCD(date.Year - 2000)[0];
            //SEE here) Week day at the fourth byte
            data[3] = (byte)(((int)date.DayOfWeek + 1) << 4);
            //SEE here) Hour in BCD at the fifth byte
            data[4] = Util.Int64ToBCD(date.Hour)[0];
            //SEE here) Minute in BCD at the sixth byte
            data[5] = Util.Int64ToBCD(date.Minute)[0];
            //SEE here) Second in BCD at the seventh byte
            data[6] = Util.Int64ToBCD(date.Second)[0];

            return data;
        }

        public override int GetSize()
        {
            return SET_DATE_MESSAGE_SIZE;
        }
    }
}

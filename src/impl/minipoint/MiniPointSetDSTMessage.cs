/*
 * Builds the four-byte daylight-saving payload from two DateTime values, each contributing its day
 * and month as one BCD byte apiece. Year and time of day are ignored. The parameterless
 * constructor leaves both values at DateTime.MinValue, which encodes as day 1, month 1.
 */
using System;
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;
namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    internal class MiniPointSetDSTMessage : AbstractMessage
    {
        public const int SET_DST_MESSAGE_SIZE = 4;


        private DateTime dstBegin;

        public MiniPointSetDSTMessage(DateTime dstBegin, DateTime dstEnd)
        {
            this.dstBegin = dstBegin;
            this.dstEnd = dstEnd;
        }



        public MiniPointSetDSTMessage()
        {
        }

        public DateTime DSTBegin
        {
            get { return dstBegin; }
            set { dstBegin = value; }
        }

        private DateTime dstEnd;

        public DateTime DSTEnd
        {
            get { return dstEnd; }
            set { dstEnd = value; }
        }


        public override byte[] GetData()
        {
            byte[] data = new byte[SET_DST_MESSAGE_SIZE];
            // The order is fixed as begin day, begin month, end day, end month, and GetSize
            // reports the same four bytes.
            data[0] = Util.Int64ToBCD(this.dstBegin.Day)[0];
            data[1] = Util.Int64ToBCD(this.dstBegin.Month)[0];
            data[2] = Util.Int64ToBCD(this.dstEnd.Day)[0];
            data[3] = Util.Int64ToBCD(this.dstEnd.Month)[0];
            return data;
        }

        public override int GetSize()
        {
            return SET_DST_MESSAGE_SIZE;
        }
    }
}

/*
 * Builds the one-byte payload that sets a sample rate, sent in BCD form.
 */
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;
namespace org.pelravio.brividex.watchComm.impl
{
    internal class GenericProgramLotterySampleRateMessage : AbstractMessage
    {
        public const int GENERIC_PROGRAM_LOTTERY_SAMPLE_RATE_MESSAGE_SIZE = 1;

        private byte rate;

        /// <summary>
        /// The setter clamps anything above 10 down to 10, so assigning 25 stores 10, and GetData
        /// encodes the clamped value.
        /// </summary>
        public byte Rate
        {
            get { return rate; }
            set
            {
                rate = value;
                if (rate > 10)
                {
                    rate = 10;
                }
                else if (rate < 0)
                {
                    rate = 0;
                }
            }
        }

        /// <summary>
        /// Both constructors assign through the Rate setter, so the clamp applies from construction
        /// onward.
        /// </summary>
        public GenericProgramLotterySampleRateMessage(byte rate)
        {   
            this.Rate = rate;
        }

        public GenericProgramLotterySampleRateMessage()
        {
            this.Rate = 0;
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_PROGRAM_LOTTERY_SAMPLE_RATE_MESSAGE_SIZE];
            // A rate of at most 10 needs only two BCD digits, so a single byte of the encoding is
            // sent.
            data[0] = Util.Int64ToBCD(this.rate)[0];
            return data;
        }
    }
}

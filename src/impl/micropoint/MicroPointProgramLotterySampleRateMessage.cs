/*
 * Builds a two-byte lottery sample rate message for MicroPoint devices. Byte 0 is Rate from the
 * base class and byte 1 is the InOut selector.
 */
using System;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    class MicroPointProgramLotterySampleRateMessage : GenericProgramLotterySampleRateMessage
    {
        public const int MICROPOINT_PROGRAM_LOTTERY_SAMPLE_RATE_MESSAGE_SIZE = 2;
        
        private byte inout;

        public byte InOut
        {
            get { return inout; }
            set
            {
                // byte is unsigned, so the value < 0 test is never true; only values 3 to 255 are
                // rejected.
                if (value > 2 || value < 0)
                    throw new ArgumentOutOfRangeException("InOut valid attribute values are 0, 1 and 2.");
                inout = value;
            }
        }
		
		public MicroPointProgramLotterySampleRateMessage(byte rate, byte inout)
            :base(rate)
        {
            InOut = inout;
        }

        /// <summary>
        /// Leaves Rate to the base parameterless constructor and starts InOut at 0.
        /// </summary>
        public MicroPointProgramLotterySampleRateMessage()
        {
            InOut = 0;
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[MICROPOINT_PROGRAM_LOTTERY_SAMPLE_RATE_MESSAGE_SIZE];
            data[0] = Rate;
            // The value was already range-checked by the setter, so it goes out unchanged.
            data[1] = InOut;
            
            return data;
        }
    }
}

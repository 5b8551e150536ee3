/*
 * Three-byte trigger message built from a type byte and a trigger time, both converted with
 * Util.Int64ToBCD.
 */
using System;
using org.pelravio.brividex.watchComm.api; 

namespace org.pelravio.brividex.watchComm.impl
{
	internal class GenericProgramTriggerTypeMessage: AbstractMessage
	{
		public const int GENERIC_PROGRAM_TRIGGER_TYPE_MESSAGE_SYZE = 3;
        private Byte type;
        private uint time;
        public Byte Type
        {
            get
            {
                return type;
            }
            set
            {
                this.type = value; 
            }
        }

        public uint TriggerTime
        {
            get
            {
                return time;
            }
            set
            {
                this.time = value;
            }
        }
 
        public override byte[] GetData()
		{
            Byte[] data = new Byte[GENERIC_PROGRAM_TRIGGER_TYPE_MESSAGE_SYZE];
            // Only element 0 of the type's BCD array is kept.
            data[0] = Util.Int64ToBCD(this.type)[0];
            Byte[] bkTemp = Util.Int64ToBCD((int)this.time);
            // Element 1 of the time's BCD array goes to byte 1, or 0x00 when the array has a
            // single element, and element 0 goes to byte 2; any further elements are dropped.
            data[1] = bkTemp.Length > 1 ? bkTemp[1] : (byte)0x00;
            data[2] = bkTemp[0];
            return data; 
		}
  	
		public override int GetSize()
		{
			return GENERIC_PROGRAM_TRIGGER_TYPE_MESSAGE_SYZE;
		}
	}
}

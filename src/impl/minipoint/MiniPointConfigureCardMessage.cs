/*
 * Builds the two-byte card-configuration payload: the card ID length, then a flag byte that is 1
 * when checking is on and 0 when it is off.
 */
using System;
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;
namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    internal class MiniPointConfigureCardMessage : AbstractMessage
    {
        public const int MINIPOINT_CONFIGURE_CARD_MESSAGE_SIZE = 2;

        private uint idLength;

        public uint IDLength
        {
            get { return idLength; }
            set
            {
                // Lengths outside 4 to 16 inclusive throw ArgumentOutOfRangeException and leave
                // the previous value in place. Until the setter succeeds, the field stays 0, and
                // GetData sends that 0 unchanged.
                if (value < 4 || value > 16)
                {
                    throw new ArgumentOutOfRangeException("Valid id length range is between 4 and 16.");
                }
                idLength = value;
            }
        }

        private bool hasChecking;

        public bool HasChecking
        {
            get { return hasChecking; }
            set { hasChecking = value; }
        }
        public override byte[] GetData()
        {
            byte[] data = new byte[MINIPOINT_CONFIGURE_CARD_MESSAGE_SIZE];
            // The length goes out as a raw byte, not BCD, so 12 is sent as 0x0C.
            data[0] = (byte)this.idLength;
            if (this.hasChecking)
            {
                data[1] = 1;
            }
            else
            {
                data[1] = 0;
            }
            return data;
        }

        public override int GetSize()
        {
            return MINIPOINT_CONFIGURE_CARD_MESSAGE_SIZE;
        }


        public MiniPointConfigureCardMessage()
        {
        }
    }
}

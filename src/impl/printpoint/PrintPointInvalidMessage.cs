/*
 * Handles a device reply that reports an invalid message. The constructor throws
 * InvalidMessageException with the type taken from the first byte, so no instance is ever
 * returned.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointInvalidMessage : AbstractMessage
    {
        internal PrintPointInvalidMessage(byte[] data)
        {
            // The byte is printed and parsed back, which gives the same number as a direct cast.
            InvalidMessageType invalidType = (InvalidMessageType)int.Parse(data[0].ToString());
            throw new InvalidMessageException(invalidType);
        }

        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Wraps a byte buffer of a given size as a message. GetData returns that same array, not a copy,
 * so writes through Data appear in it.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    class PaddingMessage : AbstractMessage
    {
        private byte[] data;

        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }
        public PaddingMessage(UInt32 size)
        {
            data = new byte[size];
        }

        public override byte[] GetData()
        {
            return data;
        }
    }
}

/*
 * Builds a remove-alternative-code message whose payload is the code in BCD, right-aligned in a
 * three-byte buffer.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    class GenericRemoveAlternativeCode : AbstractMessage
    {
        private int alternativeCode;

        public int AlternativeCode
        {
            get { return alternativeCode; }
            set { alternativeCode = value; }
        }

        public override int GetSize()
        {
            return LenghtMessage;
        }

        public GenericRemoveAlternativeCode(int AlternativeCode)
            : base(MessageType.RemoveAlternativeCode)
        {
            this.alternativeCode = AlternativeCode;
            this.LenghtMessage = 1 + 2;
        }

        public GenericRemoveAlternativeCode()
            : base (MessageType.RemoveAlternativeCode)
        {            
            // Without an argument the code stays 0.
            this.LenghtMessage = 1 + 2;
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[LenghtMessage];

            byte[] bCode = Util.Int64ToBCD(alternativeCode);
            Array.Reverse(bCode);
            // Right-aligns the reversed BCD bytes so that the leading bytes stay zero. For
            // example, a two-byte result lands at offsets 1 and 2. A result longer than three
            // bytes gives a negative offset, and Array.Copy throws.
            Array.Copy(bCode, 0, data, 3-bCode.Length, bCode.Length);

            return data;
        }
    }
}

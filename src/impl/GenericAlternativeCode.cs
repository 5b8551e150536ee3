using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Thirteen-byte payload: the alternative code as GenericRemoveAlternativeCode sends it (a
    /// zero byte, then two BCD bytes), then the card code in ten BCD bytes, right-aligned as
    /// GenericRemoveItemCardList sends it.
    /// </summary>
    internal class GenericAlternativeCode : AbstractMessage
    {
        private int alternativeCode;
        private long code;

        public int AlternativeCode
        {
            get { return alternativeCode; }
            set { alternativeCode = value; }
        }

        public long Code
        {
            get { return code; }
            set { code = value; }
        }

        public GenericAlternativeCode()
            : base(MessageType.AlternativeCode)
        {
            // Alternative code in bytes 0-2, card code in bytes 3-12.
            this.LenghtMessage = 3 + 10;
        }

        public override int GetSize()
        {
            return LenghtMessage;
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[LenghtMessage];

            // Each value is reversed to high byte first and right-aligned in its slot, so code
            // 1234 in a two-byte slot gives 12 34.
            byte[] bCode = Util.Int64ToBCD(alternativeCode);
            Array.Reverse(bCode);
            Array.Copy(bCode, 0, data, 3 - bCode.Length, bCode.Length);

            bCode = Util.Int64ToBCD(code);
            Array.Reverse(bCode);
            Array.Copy(bCode, 0, data, LenghtMessage - bCode.Length, bCode.Length);

            return data;
        }
    }
}

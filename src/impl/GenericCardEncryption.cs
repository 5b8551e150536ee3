using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Seventeen-byte payload: the encryption type, the two vectors in six BCD bytes each and the
    /// two verifiers in two BCD bytes each, every number high byte first and right-aligned in its
    /// slot.
    /// </summary>
    internal class GenericCardEncryption : AbstractMessage
    {
        public const int GENERIC_CARD_ENCRYPTION_SIZE = 17;

        private EGenericEncryptionType encryptionType;
        private long vector1;
        private long vector2;
        private int verify1;
        private int verify2;

        public EGenericEncryptionType EncryptionType
        {
            get { return encryptionType; }
            set { encryptionType = value; }
        }

        public long Vector1
        {
            get { return vector1; }
            set { vector1 = value; }
        }

        public long Vector2
        {
            get { return vector2; }
            set { vector2 = value; }
        }

        public int Verify1
        {
            get { return verify1; }
            set { verify1 = value; }
        }

        public int Verify2
        {
            get { return verify2; }
            set { verify2 = value; }
        }

        public GenericCardEncryption()
            : base(MessageType.CardEncryption)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_CARD_ENCRYPTION_SIZE];

            data[0] = (byte)encryptionType;
            // Slots end at bytes 6, 12, 14 and 16: vectors of up to 12 digits, verifiers of up to 4.
            CopyBCD(vector1, data, 7);
            CopyBCD(vector2, data, 13);
            CopyBCD(verify1, data, 15);
            CopyBCD(verify2, data, 17);

            return data;
        }

        public override int GetSize()
        {
            return GENERIC_CARD_ENCRYPTION_SIZE;
        }

        /// <summary>
        /// Writes value in BCD, high byte first, so that it ends just before index end.
        /// </summary>
        private static void CopyBCD(long value, byte[] data, int end)
        {
            byte[] bcd = Util.Int64ToBCD(value);
            Array.Reverse(bcd);
            Array.Copy(bcd, 0, data, end - bcd.Length, bcd.Length);
        }
    }
}

/*
 * Serializes a master's id, password and three permissions into a fixed 16-byte payload. The array
 * starts zeroed, so digit bytes that the numbers don't fill stay 0x00, and each flag becomes 1 or
 * 0.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Sixteen-byte payload: the master's id in ten BCD bytes and the password in three, both high
    /// byte first and right-aligned, then the three permissions, each 1 for true and 0 for false.
    /// </summary>
    internal class GenericMaster : AbstractMessage
    {
        public const int GENERIC_MASTER_SIZE = 16;

        private long id;
        private int passWord;
        private bool penDriveProgramming;
        private bool dateTimeUpdated;
        private bool programmingTechnical;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }

        public int PassWord
        {
            get { return passWord; }
            set { passWord = value; }
        }

        public bool PenDriveProgramming
        {
            get { return penDriveProgramming; }
            set { penDriveProgramming = value; }
        }

        public bool DateTimeUpdated
        {
            get { return dateTimeUpdated; }
            set { dateTimeUpdated = value; }
        }

        public bool ProgrammingTechnical
        {
            get { return programmingTechnical; }
            set { programmingTechnical = value; }
        }

        public GenericMaster()
            : base(MessageType.Master)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_MASTER_SIZE];

            // Int64ToBCD yields the low byte first. Reversing it and copying so that it ends at
            // index 10 right-aligns the id. For example, id 12345 puts 01 23 45 in bytes 7 to 9
            // and leaves bytes 0 to 6 zero.
            byte[] bcd = Util.Int64ToBCD(id);
            Array.Reverse(bcd);
            Array.Copy(bcd, 0, data, 10 - bcd.Length, bcd.Length);

            // Passwords of up to six digits.
            bcd = Util.Int64ToBCD(passWord);
            // The password is right-aligned the same way to end before index 13, so 1234 fills
            // bytes 11 and 12 with 12 34 and leaves byte 10 zero.
            Array.Reverse(bcd);
            Array.Copy(bcd, 0, data, 13 - bcd.Length, bcd.Length);

            data[13] = (byte)(penDriveProgramming ? 1 : 0);
            data[14] = (byte)(dateTimeUpdated ? 1 : 0);
            data[15] = (byte)(programmingTechnical ? 1 : 0);

            return data;
        }

        public override int GetSize()
        {
            return GENERIC_MASTER_SIZE;
        }
    }
}

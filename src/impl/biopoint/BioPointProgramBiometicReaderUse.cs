/*
 * Encodes the two-byte payload of a ProgramBiometricReaderUse message, which says whether each of
 * two readers is used. Callers set Reader1 and Reader2. GetData then writes one byte per reader, 1
 * or 0, and GetSize reports the fixed length.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// Two-byte payload: reader 1, then reader 2, each 1 when the reader is used and 0 when not.
    /// </summary>
    internal class BioPointProgramBiometicReaderUse : AbstractMessage
    {
        public const int PROGRAM_BIOMETRIC_READER_USE_SIZE = 2;

        private bool reader1;
        private bool reader2;

        public bool Reader1
        {
            get { return reader1; }
            set { reader1 = value; }
        }

        public bool Reader2
        {
            get { return reader2; }
            set { reader2 = value; }
        }

        public BioPointProgramBiometicReaderUse()
            : base(MessageType.ProgramBiometricReaderUse)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[PROGRAM_BIOMETRIC_READER_USE_SIZE];
            // Example: Reader1 true and Reader2 false give {1, 0}.
            data[0] = (byte)(reader1 ? 1 : 0);
            data[1] = (byte)(reader2 ? 1 : 0);
            return data;
        }

        public override int GetSize()
        {
            // Does not depend on the flags, so it always matches the length of GetData's array.
            return PROGRAM_BIOMETRIC_READER_USE_SIZE;
        }
    }
}

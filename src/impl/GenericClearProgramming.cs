/*
 * One-byte ClearProgramming message whose only payload byte is the TypeClearProgramming value.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    internal class GenericClearProgramming : AbstractMessage
    {
        TypeClearProgramming _TypeClearProgramming;
        public TypeClearProgramming TypeClearProgramming
        {
            get
            {
                return _TypeClearProgramming;
            }
            set
            {
                _TypeClearProgramming = value;
            }
        }


        /// <summary>
        /// This is an instance field rather than a constant, but nothing changes it, so GetData and
        /// GetSize always agree on one byte.
        /// </summary>
        private int GENERIC_CLEAR_PROGRAMMING_SIZE = 1;


        public GenericClearProgramming(TypeClearProgramming TypeClearProgramming)
            : base(MessageType.ClearProgramming)
        {
            this._TypeClearProgramming = TypeClearProgramming;
        }

        /// <summary>
        /// Leaves the type at the enum's zero value, which GetData then sends as 0x00.
        /// </summary>
        public GenericClearProgramming()
            : base(MessageType.ClearProgramming)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_CLEAR_PROGRAMMING_SIZE];

            // The cast keeps only the low eight bits of the enum's underlying value.
            data[0] = ((byte)this._TypeClearProgramming);
            return data;
        }

        public override int GetSize()
        {
            return GENERIC_CLEAR_PROGRAMMING_SIZE;
        }
    }
}

/*
 * Builds the two-byte activation payload from two flags. GetSize returns the same constant that
 * GetData allocates, so the constant is the only place the length is set.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Two-byte payload: Active, then Controlled, each 1 for true and 0 for false.
    /// </summary>
    internal class GenericActivation : AbstractMessage
    {
        public const int GENERIC_ACTIVATION_SIZE = 2;

        private bool active;
        private bool controlled;

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public bool Controlled
        {
            get { return controlled; }
            set { controlled = value; }
        }

        public GenericActivation()
            : base(MessageType.Activation)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_ACTIVATION_SIZE];
            // With Active true and Controlled false the payload is 01 00.
            data[0] = (byte)(active ? 1 : 0);
            data[1] = (byte)(controlled ? 1 : 0);
            return data;
        }

        public override int GetSize()
        {
            return GENERIC_ACTIVATION_SIZE;
        }
    }
}

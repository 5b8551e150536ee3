using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Reply to InquiryRandomNumber: the random number the REP generated, kept as the bytes it
    /// sent.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RandomNumberResponse : AbstractMessage
    {
        private byte[] _randomNumber;

        /// <summary>
        /// Keeps the reply payload as it came.
        /// </summary>
        internal RandomNumberResponse(byte[] data)
            : base(MessageType.InquiryRandomNumberResponse)
        {
            _randomNumber = data;
        }

        /// <summary>
        /// The payload of the reply, byte for byte.
        /// </summary>
        public byte[] RandomNumber
        {
            get { return _randomNumber; }
        }
    }
}

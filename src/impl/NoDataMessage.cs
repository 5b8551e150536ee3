using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Message of the commands and replies that carry no payload: the frame goes out with a
    /// zero length.
    /// </summary>
    internal class NoDataMessage : AbstractMessage
    {
        public NoDataMessage()
        {
        }

        public override byte[] GetData()
        {
            return new byte[0];
        }

        public override int GetSize()
        {
            return 0;
        }
    }
}

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// Asks the BioPoint for its next fingerprint; the request carries no payload.
    /// </summary>
    internal class BioPointInquiryFingerPrintMessage : AbstractMessage
    {
        public BioPointInquiryFingerPrintMessage()
            : base(MessageType.InquiryBioPointFingerPrint)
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

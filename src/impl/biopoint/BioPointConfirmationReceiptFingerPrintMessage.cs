using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// Three-byte payload: the total of packets, the packet number and the packets counter of the
    /// fingerprint transfer, one byte each, in the order BioPointFingerPrintMessage carries them.
    /// The same code answers an inclusion, so the message also parses those bytes.
    /// </summary>
    internal class BioPointConfirmationReceiptFingerPrintMessage : AbstractMessage
    {
        public const int CONFIRMATION_RECEIPT_FINGERPRINT_SIZE = 3;

        private short totalPackets;
        private short packetNumber;
        private short packetsCounter;

        public short TotalPackets
        {
            get { return totalPackets; }
            set { totalPackets = value; }
        }

        public short PacketNumber
        {
            get { return packetNumber; }
            set { packetNumber = value; }
        }

        public short PacketsCounter
        {
            get { return packetsCounter; }
            set { packetsCounter = value; }
        }

        public BioPointConfirmationReceiptFingerPrintMessage()
            : base(MessageType.ConfirmationReceiptBioPointFingerPrint)
        {
        }

        public BioPointConfirmationReceiptFingerPrintMessage(byte[] data)
            : base(MessageType.ConfirmationReceiptBioPointFingerPrint)
        {
            totalPackets = data[0];
            packetNumber = data[1];
            packetsCounter = data[2];
        }

        public override byte[] GetData()
        {
            return new byte[] { (byte)totalPackets, (byte)packetNumber, (byte)packetsCounter };
        }

        public override int GetSize()
        {
            return CONFIRMATION_RECEIPT_FINGERPRINT_SIZE;
        }
    }
}

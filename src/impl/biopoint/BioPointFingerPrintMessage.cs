using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// A BioPoint fingerprint, sent to include it and received when inquired; both share one code
    /// and one layout: the card as twenty BCD digits (left-padded with zeros, the key
    /// BioPointExcludeFingerPrintMessage sends) in ten bytes, both finger types in one byte (first
    /// in the high digit), the total of packets, the packet number and the packets counter (one
    /// byte each), then the fingerprint, whose hex text goes out two digits a byte.
    /// </summary>
    public class BioPointFingerPrintMessage : AbstractMessage
    {
        private const int CARD_SIZE = 10;
        private const int HEADER_SIZE = CARD_SIZE + 4;

        private string card;
        private string fingerPrint;
        private EFingerPrintType fingerprintTypeOne;
        private EFingerPrintType fingerprintTypeTwo;
        private short totalPackets;
        private short packetNumber;
        private short packetsCounter;

        public string Card
        {
            get { return card; }
            set { card = value; }
        }

        public string FingerPrint
        {
            get { return fingerPrint; }
            set { fingerPrint = value; }
        }

        public EFingerPrintType FingerprintTypeOne
        {
            get { return fingerprintTypeOne; }
            set { fingerprintTypeOne = value; }
        }

        public EFingerPrintType FingerprintTypeTwo
        {
            get { return fingerprintTypeTwo; }
            set { fingerprintTypeTwo = value; }
        }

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

        public BioPointFingerPrintMessage()
            : base(MessageType.IncludeBioPointFingerPrint)
        {
        }

        /// <summary>
        /// Parses a received fingerprint; the card keeps its twenty digits.
        /// </summary>
        public BioPointFingerPrintMessage(byte[] data)
            : base(MessageType.BioPointFingerPrintResponse)
        {
            byte[] part = new byte[CARD_SIZE];
            Array.Copy(data, part, CARD_SIZE);
            card = Util.BCDToData(part);

            fingerprintTypeOne = (EFingerPrintType)(data[CARD_SIZE] >> 4);
            fingerprintTypeTwo = (EFingerPrintType)(data[CARD_SIZE] & 0x0F);
            totalPackets = data[CARD_SIZE + 1];
            packetNumber = data[CARD_SIZE + 2];
            packetsCounter = data[CARD_SIZE + 3];

            part = new byte[data.Length - HEADER_SIZE];
            Array.Copy(data, HEADER_SIZE, part, 0, part.Length);
            fingerPrint = Util.BCDToData(part);
        }

        public override byte[] GetData()
        {
            byte[] print = Util.DataToBCD(fingerPrint);
            byte[] data = new byte[HEADER_SIZE + print.Length];

            Array.Copy(Util.DataToBCD(card.PadLeft(CARD_SIZE * 2, '0')), data, CARD_SIZE);
            data[CARD_SIZE] = (byte)(((int)fingerprintTypeOne << 4) | (int)fingerprintTypeTwo);
            data[CARD_SIZE + 1] = (byte)totalPackets;
            data[CARD_SIZE + 2] = (byte)packetNumber;
            data[CARD_SIZE + 3] = (byte)packetsCounter;
            print.CopyTo(data, HEADER_SIZE);

            return data;
        }
    }
}

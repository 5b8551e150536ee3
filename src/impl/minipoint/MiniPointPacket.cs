using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.biopoint;

namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    /// <summary>
    /// Packet codec for the MiniPoint: the MicroPoint frame (START_ID, one-byte address, function
    /// code, message number, two length bytes high byte first, payload, checksum, STOP_ID, escaped
    /// as BioPointPacket does it) with the few commands of MiniPointMessageType.
    /// </summary>
    internal class MiniPointPacket : AbstractPacket
    {
        #region Attributes

        /// <summary>
        /// Fixed framing overhead: start, address, function, message number, two length bytes,
        /// checksum and stop, 8 in all, before escaping.
        /// </summary>
        const int MINIPOINT_PACKET_SIZE = 8;

        #endregion

        #region Constructors

        /// <summary>
        /// Outgoing packet; the timestamp is taken when the packet is built.
        /// </summary>
        public MiniPointPacket(byte address, MessageType function, AbstractMessage msg)
        {
            this.StartID = BioPointPacket.START_ID;
            this.StopID = BioPointPacket.STOP_ID;
            this.data = msg;
            this.Function = function;
            this.timeStamp = AbstractProtocol.GetTimeStamp();
            this.watchAddress = address;
        }

        /// <summary>
        /// Empty shell used by the parsing factory.
        /// </summary>
        public MiniPointPacket()
        {
            this.StartID = BioPointPacket.START_ID;
            this.StopID = BioPointPacket.STOP_ID;
        }

        #endregion

        #region Methods

        protected override int GetPacketSize()
        {
            return MINIPOINT_PACKET_SIZE + GetDataSize();
        }

        public override byte GetFunction()
        {
            return (byte)GenericToSpecificMessageType(type);
        }

        /// <summary>
        /// Builds a request; its message is created without payload bytes, and the caller fills it.
        /// </summary>
        public static MiniPointPacket PacketFactory(MessageType type, byte watchAddress)
        {
            AbstractMessage msg = MessageFactory(type, null);
            return new MiniPointPacket(watchAddress, type, msg);
        }

        /// <summary>
        /// Picks the message class for a generic type. Requests get the message the protocol
        /// fills, replies parse the received payload. Any type without a case throws.
        /// </summary>
        public static AbstractMessage MessageFactory(MessageType type, byte[] data)
        {
            AbstractMessage msg = null;

            switch (type)
            {
                // These commands and replies carry no payload.
                case MessageType.StatusInquiry:
                case MessageType.CollectRemoving:
                case MessageType.CollectWithoutRemoving:
                case MessageType.Received:
                case MessageType.Empty:
                case MessageType.OK:
                case MessageType.Invalid:
                    msg = new NoDataMessage();
                    break;
                case MessageType.SetDateTime:
                    msg = new MiniPointSetDateMessage();
                    break;
                case MessageType.SetDST:
                    msg = new MiniPointSetDSTMessage();
                    break;
                case MessageType.ConfigureCard:
                    msg = new MiniPointConfigureCardMessage();
                    break;
                case MessageType.Punch:
                    msg = new ConcretePunchMessage(data);
                    break;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }

            return msg;
        }

        /// <summary>
        /// Translates a received code into the generic type. A code shared by several types gives
        /// the one the replies need: 15 is OK (ConcreteProtocol turns it into Empty itself when
        /// Empty was expected), 14 is Invalid and 0 is Punch.
        /// </summary>
        public static MessageType SpecificToGenericMessageType(MiniPointMessageType type)
        {
            switch (type)
            {
                case MiniPointMessageType.OK: return MessageType.OK;
                case MiniPointMessageType.Invalid: return MessageType.Invalid;
                case MiniPointMessageType.Punch: return MessageType.Punch;
                case MiniPointMessageType.InquiryStatus: return MessageType.StatusInquiry;
                case MiniPointMessageType.SetDateTime: return MessageType.SetDateTime;
                case MiniPointMessageType.SetDST: return MessageType.SetDST;
                case MiniPointMessageType.ConfigureCard: return MessageType.ConfigureCard;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
        }

        /// <summary>
        /// Translates a generic type into the MiniPoint code. Several types share a code (see
        /// MiniPointMessageType).
        /// </summary>
        public static MiniPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            switch (type)
            {
                case MessageType.StatusInquiry: return MiniPointMessageType.InquiryStatus;
                case MessageType.StatusResponse: return MiniPointMessageType.StatusResponse;
                case MessageType.Punch: return MiniPointMessageType.Punch;
                case MessageType.SetDateTime: return MiniPointMessageType.SetDateTime;
                case MessageType.SetDST: return MiniPointMessageType.SetDST;
                case MessageType.OK: return MiniPointMessageType.OK;
                case MessageType.Invalid: return MiniPointMessageType.Invalid;
                case MessageType.CollectRemoving: return MiniPointMessageType.CollectRemoving;
                case MessageType.CollectWithoutRemoving: return MiniPointMessageType.CollectWithoutRemoving;
                case MessageType.Empty: return MiniPointMessageType.Empty;
                // The enum names no receipt; 15 is the receipt code of the BioPoint and MicroPoint.
                case MessageType.Received: return MiniPointMessageType.CollectRemoving;
                case MessageType.ConfigureCard: return MiniPointMessageType.ConfigureCard;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
        }

        /// <summary>
        /// Checksum of the unescaped frame, as GetPacket writes it.
        /// </summary>
        protected override void UpdateCheckSum()
        {
            byte[] frame = BuildFrame();
            checkSum = frame[frame.Length - 2];
        }

        /// <summary>
        /// Parses one received frame, still escaped, as GetPackets cuts it. A zero length leaves
        /// Data unset; the checksum is stored as read.
        /// </summary>
        public static MiniPointPacket PacketFactory(byte[] packet)
        {
            if (packet == null || packet.Length < MINIPOINT_PACKET_SIZE)
            {
                throw new ArgumentException("Packet is too short.");
            }
            packet = BioPointPacket.RemoveScapes(packet);

            MiniPointPacket pkt = new MiniPointPacket();
            int pos = 1;
            pkt.watchAddress = packet[pos++];
            pkt.Function = SpecificToGenericMessageType((MiniPointMessageType)packet[pos++]);
            pkt.timeStamp = packet[pos++];
            int length = (packet[pos++] << 8) + packet[pos++];
            pkt.data = BioPointPacket.ReadPayload(packet, pos, length, pkt.Function, MessageFactory);
            pkt.checkSum = packet[pos + length];
            return pkt;
        }

        /// <summary>
        /// Serializes in frame order and escapes; the result can be longer than GetPacketSize.
        /// </summary>
        public override byte[] GetPacket()
        {
            return BioPointPacket.InsertScapes(BuildFrame());
        }

        private byte[] BuildFrame()
        {
            byte[] header = { (byte)watchAddress, GetFunction(), timeStamp };
            return BioPointPacket.BuildFrame(header, data);
        }

        #endregion
    }
}

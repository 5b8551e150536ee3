using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.biopoint;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    /// <summary>
    /// Packet codec for the MicroPoint: the BioPoint frame with a one-byte address, so START_ID,
    /// address, function code, message number (timestamp), two length bytes (high byte first),
    /// the payload, a checksum byte and STOP_ID, escaped as BioPointPacket does it.
    /// </summary>
    internal class MicroPointPacket : AbstractPacket
    {
        #region Attributes

        /// <summary>
        /// Fixed framing overhead: start, address, function, message number, two length bytes,
        /// checksum and stop, 8 in all, before escaping.
        /// </summary>
        const int MICROPOINT_PACKET_SIZE = 8;

        /// <summary>
        /// Index of the message number in the unescaped frame.
        /// </summary>
        const int MESSAGE_NUMBER_POSITION = 3;

        #endregion

        #region Constructors

        /// <summary>
        /// Outgoing packet; the timestamp is taken when the packet is built.
        /// </summary>
        public MicroPointPacket(byte address, MessageType function, AbstractMessage msg)
        {
            this.StartID = BioPointPacket.START_ID;
            this.StopID = BioPointPacket.STOP_ID;
            this.data = msg;
            this.Function = function;
            this.timeStamp = AbstractProtocol.GetTimeStamp();
            this.watchAddress = address;
        }

        /// <summary>
        /// Empty shell used by the parsing factory and to cut frames.
        /// </summary>
        public MicroPointPacket()
        {
            this.StartID = BioPointPacket.START_ID;
            this.StopID = BioPointPacket.STOP_ID;
        }

        #endregion

        #region Methods

        protected override int GetPacketSize()
        {
            return MICROPOINT_PACKET_SIZE + GetDataSize();
        }

        public override byte GetFunction()
        {
            return (byte)GenericToSpecificMessageType(type);
        }

        /// <summary>
        /// Builds a request; its message is created without payload bytes, and the caller fills it.
        /// </summary>
        public static MicroPointPacket PacketFactory(MessageType type, byte watchAddress)
        {
            AbstractMessage msg = MessageFactory(type, null);
            return new MicroPointPacket(watchAddress, type, msg);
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
                case MessageType.InquiryCardFormat:
                case MessageType.InquiryMemoryFormat:
                case MessageType.SaveBufferPointer:
                case MessageType.RestoreCollectBufferPoint:
                case MessageType.GetOldStatus:
                // ConcreteProtocol replaces this body with the encoder of the journey it sends.
                case MessageType.JourneyWorking:
                    msg = new NoDataMessage();
                    break;
                case MessageType.SetDateAndDST:
                    msg = new GenericSetDateTimeAndDSTMessage();
                    break;
                case MessageType.EnableLogDeniedAccess:
                    msg = new GenericEnableLogDeniedAccessMessage();
                    break;
                // The MicroPoint also sends the in/out selector (ConcreteProtocol.ProgramLotterySampleRate).
                case MessageType.ProgramLotterySampleRate:
                    msg = new MicroPointProgramLotterySampleRateMessage();
                    break;
                case MessageType.ProgramTriggerType:
                    msg = new GenericProgramTriggerTypeMessage();
                    break;
                case MessageType.CardEncryption:
                    msg = new GenericCardEncryption();
                    break;
                case MessageType.ConfigureCard:
                    msg = new GenericSetConfigureCard();
                    break;
                case MessageType.Activation:
                    msg = new GenericActivation();
                    break;
                case MessageType.ConfigureMessage:
                    msg = new GenericConfigureMessage();
                    break;
                case MessageType.Master:
                    msg = new GenericMaster();
                    break;
                case MessageType.ClearProgramming:
                    msg = new GenericClearProgramming();
                    break;
                case MessageType.Holiday:
                    msg = new GenericHoliday();
                    break;
                case MessageType.CardList:
                    msg = new GenericCardList();
                    break;
                case MessageType.RemoveItemCardList:
                    msg = new GenericRemoveItemCardList();
                    break;
                case MessageType.ShiftTable:
                    msg = new GenericUpdateShiftTable();
                    break;
                case MessageType.AlarmRings:
                    msg = new GenericAlarmRings();
                    break;
                case MessageType.MemoryFormat:
                    msg = new GenericMemoryFormat();
                    break;
                case MessageType.AlternativeCode:
                    msg = new GenericAlternativeCode();
                    break;
                case MessageType.RemoveAlternativeCode:
                    msg = new GenericRemoveAlternativeCode();
                    break;
                case MessageType.StartBackupCollect:
                    msg = new GenericStartBackupCollectMessage();
                    break;
                case MessageType.ProgrammPrinterTicket:
                    msg = new GenericProgrammPrinterTicketMessage();
                    break;
                case MessageType.Punch:
                    msg = new ConcretePunchMessage(data);
                    break;
                // The only AbstractStatusMessage, which GetStatus casts the reply to.
                case MessageType.StatusResponse:
                    msg = new BioPointStatusMessage(data);
                    break;
                case MessageType.MemoryFormatResponse:
                    msg = new GenericMemoryFormat(data);
                    break;
                case MessageType.CardFormatResponse:
                    msg = new GenericCardFormatMessage(data);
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
        public static MessageType SpecificToGenericMessageType(MicroPointMessageType type)
        {
            switch (type)
            {
                case MicroPointMessageType.OK: return MessageType.OK;
                case MicroPointMessageType.Invalid: return MessageType.Invalid;
                case MicroPointMessageType.Punch: return MessageType.Punch;
                case MicroPointMessageType.StatusResponse: return MessageType.StatusResponse;
                case MicroPointMessageType.MemoryFormatResponse: return MessageType.MemoryFormatResponse;
                case MicroPointMessageType.CardFormatResponse: return MessageType.CardFormatResponse;
                case MicroPointMessageType.InquiryStatus: return MessageType.StatusInquiry;
                case MicroPointMessageType.SetDateAndDST: return MessageType.SetDateAndDST;
                case MicroPointMessageType.EnableLogDeniedAccess: return MessageType.EnableLogDeniedAccess;
                case MicroPointMessageType.ProgramLotterySampleRate: return MessageType.ProgramLotterySampleRate;
                case MicroPointMessageType.ProgramTriggerType: return MessageType.ProgramTriggerType;
                case MicroPointMessageType.ConfigureCard: return MessageType.ConfigureCard;
                case MicroPointMessageType.Activation: return MessageType.Activation;
                case MicroPointMessageType.InquiryCardFormat: return MessageType.InquiryCardFormat;
                case MicroPointMessageType.ConfigureMessage: return MessageType.ConfigureMessage;
                case MicroPointMessageType.Master: return MessageType.Master;
                case MicroPointMessageType.ClearProgramming: return MessageType.ClearProgramming;
                case MicroPointMessageType.Holiday: return MessageType.Holiday;
                case MicroPointMessageType.CardList: return MessageType.CardList;
                case MicroPointMessageType.RemoveItemCardList: return MessageType.RemoveItemCardList;
                case MicroPointMessageType.ShiftTable: return MessageType.ShiftTable;
                case MicroPointMessageType.AlarmRings: return MessageType.AlarmRings;
                case MicroPointMessageType.MemoryFormat: return MessageType.MemoryFormat;
                case MicroPointMessageType.AlternativeCode: return MessageType.AlternativeCode;
                case MicroPointMessageType.RemoveAlternativeCode: return MessageType.RemoveAlternativeCode;
                case MicroPointMessageType.JourneyWorking: return MessageType.JourneyWorking;
                case MicroPointMessageType.CardEncryption: return MessageType.CardEncryption;
                case MicroPointMessageType.InquiryMemoryFormat: return MessageType.InquiryMemoryFormat;
                case MicroPointMessageType.SaveBufferPointer: return MessageType.SaveBufferPointer;
                case MicroPointMessageType.RestoreCollectBufferPoint: return MessageType.RestoreCollectBufferPoint;
                case MicroPointMessageType.GetOldStatus: return MessageType.GetOldStatus;
                case MicroPointMessageType.StartBackupCollect: return MessageType.StartBackupCollect;
                case MicroPointMessageType.ProgrammPrinterTicket: return MessageType.ProgrammPrinterTicket;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
        }

        /// <summary>
        /// Translates a generic type into the MicroPoint code. Several types share a code (see
        /// MicroPointMessageType).
        /// </summary>
        public static MicroPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            switch (type)
            {
                case MessageType.StatusInquiry: return MicroPointMessageType.InquiryStatus;
                case MessageType.StatusResponse: return MicroPointMessageType.StatusResponse;
                case MessageType.Punch: return MicroPointMessageType.Punch;
                case MessageType.OldStatusResponse: return MicroPointMessageType.OldStatusResponse;
                case MessageType.CollectRemoving: return MicroPointMessageType.CollectRemoving;
                case MessageType.CollectWithoutRemoving: return MicroPointMessageType.CollectWithoutRemoving;
                case MessageType.Empty: return MicroPointMessageType.Empty;
                case MessageType.Received: return MicroPointMessageType.Received;
                case MessageType.OK: return MicroPointMessageType.OK;
                case MessageType.Invalid: return MicroPointMessageType.Invalid;
                case MessageType.SetDateAndDST: return MicroPointMessageType.SetDateAndDST;
                case MessageType.EnableLogDeniedAccess: return MicroPointMessageType.EnableLogDeniedAccess;
                case MessageType.ProgramLotterySampleRate: return MicroPointMessageType.ProgramLotterySampleRate;
                case MessageType.ProgramTriggerType: return MicroPointMessageType.ProgramTriggerType;
                case MessageType.ConfigureCard: return MicroPointMessageType.ConfigureCard;
                case MessageType.Activation: return MicroPointMessageType.Activation;
                case MessageType.InquiryCardFormat: return MicroPointMessageType.InquiryCardFormat;
                case MessageType.CardFormatResponse: return MicroPointMessageType.CardFormatResponse;
                case MessageType.ConfigureMessage: return MicroPointMessageType.ConfigureMessage;
                case MessageType.Master: return MicroPointMessageType.Master;
                case MessageType.ClearProgramming: return MicroPointMessageType.ClearProgramming;
                case MessageType.Holiday: return MicroPointMessageType.Holiday;
                case MessageType.CardList: return MicroPointMessageType.CardList;
                case MessageType.RemoveItemCardList: return MicroPointMessageType.RemoveItemCardList;
                case MessageType.ShiftTable: return MicroPointMessageType.ShiftTable;
                case MessageType.AlarmRings: return MicroPointMessageType.AlarmRings;
                case MessageType.MemoryFormat: return MicroPointMessageType.MemoryFormat;
                case MessageType.AlternativeCode: return MicroPointMessageType.AlternativeCode;
                case MessageType.RemoveAlternativeCode: return MicroPointMessageType.RemoveAlternativeCode;
                case MessageType.JourneyWorking: return MicroPointMessageType.JourneyWorking;
                case MessageType.CardEncryption: return MicroPointMessageType.CardEncryption;
                case MessageType.InquiryMemoryFormat: return MicroPointMessageType.InquiryMemoryFormat;
                case MessageType.MemoryFormatResponse: return MicroPointMessageType.MemoryFormatResponse;
                case MessageType.SaveBufferPointer: return MicroPointMessageType.SaveBufferPointer;
                case MessageType.RestoreCollectBufferPoint: return MicroPointMessageType.RestoreCollectBufferPoint;
                case MessageType.GetOldStatus: return MicroPointMessageType.GetOldStatus;
                case MessageType.StartBackupCollect: return MicroPointMessageType.StartBackupCollect;
                case MessageType.ProgrammPrinterTicket: return MicroPointMessageType.ProgrammPrinterTicket;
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
        /// Parses one received frame, still escaped, as GetSpecificFirstPacket cuts it. A zero
        /// length leaves Data unset; the checksum is stored as read.
        /// </summary>
        public static MicroPointPacket PacketFactory(byte[] packet)
        {
            if (packet == null || packet.Length < MICROPOINT_PACKET_SIZE)
            {
                throw new ArgumentException("Packet is too short.");
            }
            packet = BioPointPacket.RemoveScapes(packet);

            MicroPointPacket pkt = new MicroPointPacket();
            int pos = 1;
            pkt.watchAddress = packet[pos++];
            pkt.Function = SpecificToGenericMessageType((MicroPointMessageType)packet[pos++]);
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

        /// <summary>
        /// Cuts complete frames from the front of data and returns the first one whose message
        /// number is checkMessageNumber (any frame when it is 0), still escaped. The frames before
        /// it are dropped; with no complete frame it returns null and leaves data as it is.
        /// </summary>
        public override byte[] GetSpecificFirstPacket(ref byte[] data, byte checkMessageNumber)
        {
            return BioPointPacket.CutSpecificFirstPacket(ref data, checkMessageNumber, MESSAGE_NUMBER_POSITION);
        }

        private byte[] BuildFrame()
        {
            byte[] header = { (byte)watchAddress, GetFunction(), timeStamp };
            return BioPointPacket.BuildFrame(header, data);
        }

        #endregion
    }
}

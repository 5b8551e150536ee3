using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    /// <summary>
    /// Packet codec for the BioPoint. On the wire a frame is START_ID, the address in two bytes
    /// (high byte first), the function code, the message number (timestamp), two length bytes
    /// (high byte first), the payload, a checksum byte and STOP_ID, in the order of
    /// PositionPacketType. Every byte between the markers that equals a marker or the escape byte
    /// is escaped, so the markers stay unique. MicroPoint and MiniPoint frames differ only in their
    /// one-byte address, and their packets use the framing helpers of this class.
    /// </summary>
    internal class BioPointPacket : AbstractPacket
    {
        #region Attributes

        internal const byte START_ID = 0xFE;
        internal const byte STOP_ID = 0xF0;
        /// <summary>
        /// Escape byte: START_ID goes out as 0x10 0x2E, STOP_ID as 0x10 0x20 and 0x10 itself as
        /// 0x10 0x40.
        /// </summary>
        const byte ESCAPE = 0x10;

        /// <summary>
        /// Fixed framing overhead: start, two address bytes, function, message number, two length
        /// bytes, checksum and stop, 9 in all, before escaping.
        /// </summary>
        const int BIOPOINT_PACKET_SIZE = 9;

        /// <summary>
        /// Index of the message number in the unescaped frame.
        /// </summary>
        const int MESSAGE_NUMBER_POSITION = 4;

        #endregion

        #region Constructors

        /// <summary>
        /// Outgoing packet; the timestamp is taken when the packet is built.
        /// </summary>
        public BioPointPacket(int address, MessageType function, AbstractMessage msg)
        {
            this.StartID = START_ID;
            this.StopID = STOP_ID;
            this.data = msg;
            this.Function = function;
            this.timeStamp = AbstractProtocol.GetTimeStamp();
            this.watchAddress = address;
        }

        /// <summary>
        /// Empty shell used by the parsing factory and to cut frames.
        /// </summary>
        public BioPointPacket()
        {
            this.StartID = START_ID;
            this.StopID = STOP_ID;
        }

        #endregion

        #region Methods

        protected override int GetPacketSize()
        {
            return BIOPOINT_PACKET_SIZE + GetDataSize();
        }

        public override byte GetFunction()
        {
            return (byte)GenericToSpecificMessageType(type);
        }

        /// <summary>
        /// Builds a request; its message is created without payload bytes, and the caller fills it.
        /// </summary>
        public static BioPointPacket PacketFactory(MessageType type, int watchAddress)
        {
            AbstractMessage msg = MessageFactory(type, null);
            return new BioPointPacket(watchAddress, type, msg);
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
                case MessageType.ExcludeFingerPrintList:
                case MessageType.ExcludeAllBlockedFingerPrints:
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
                case MessageType.ProgramLotterySampleRate:
                    msg = new GenericProgramLotterySampleRateMessage();
                    break;
                case MessageType.ProgramTriggerType:
                    msg = new GenericProgramTriggerTypeMessage();
                    break;
                case MessageType.ProgramBiometricReaderUse:
                    msg = new BioPointProgramBiometicReaderUse();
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
                case MessageType.InquiryBioPointFingerPrint:
                    msg = new BioPointInquiryFingerPrintMessage();
                    break;
                case MessageType.IncludeBioPointFingerPrint:
                    msg = new BioPointFingerPrintMessage();
                    break;
                case MessageType.BioPointFingerPrintResponse:
                    msg = new BioPointFingerPrintMessage(data);
                    break;
                // The same code is the confirmation sent and the reply to an inclusion.
                case MessageType.ConfirmationReceiptBioPointFingerPrint:
                    msg = (data == null) ? new BioPointConfirmationReceiptFingerPrintMessage() : new BioPointConfirmationReceiptFingerPrintMessage(data);
                    break;
                case MessageType.ExcludeBioPointFingerPrint:
                    msg = new BioPointExcludeFingerPrintMessage();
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
        /// Empty was expected), 14 is Invalid, 0 is Punch and 56 is the fingerprint response.
        /// </summary>
        public static MessageType SpecificToGenericMessageType(BioPointMessageType type)
        {
            switch (type)
            {
                case BioPointMessageType.OK: return MessageType.OK;
                case BioPointMessageType.Invalid: return MessageType.Invalid;
                case BioPointMessageType.Punch: return MessageType.Punch;
                case BioPointMessageType.StatusResponse: return MessageType.StatusResponse;
                case BioPointMessageType.MemoryFormatResponse: return MessageType.MemoryFormatResponse;
                case BioPointMessageType.CardFormatResponse: return MessageType.CardFormatResponse;
                case BioPointMessageType.BioPointFingerPrintResponseOrIncludeFingerPrint: return MessageType.BioPointFingerPrintResponse;
                case BioPointMessageType.ConfirmationReceiptBioPointFingerPrint: return MessageType.ConfirmationReceiptBioPointFingerPrint;
                case BioPointMessageType.InquiryStatus: return MessageType.StatusInquiry;
                case BioPointMessageType.SetDateAndDST: return MessageType.SetDateAndDST;
                case BioPointMessageType.EnableLogDeniedAccess: return MessageType.EnableLogDeniedAccess;
                case BioPointMessageType.ProgramLotterySampleRate: return MessageType.ProgramLotterySampleRate;
                case BioPointMessageType.ProgramTriggerType: return MessageType.ProgramTriggerType;
                case BioPointMessageType.ProgramBiometricReaderUse: return MessageType.ProgramBiometricReaderUse;
                case BioPointMessageType.CardEncryption: return MessageType.CardEncryption;
                case BioPointMessageType.ConfigureCard: return MessageType.ConfigureCard;
                case BioPointMessageType.Activation: return MessageType.Activation;
                case BioPointMessageType.ConfigureMessage: return MessageType.ConfigureMessage;
                case BioPointMessageType.InquiryCardFormat: return MessageType.InquiryCardFormat;
                case BioPointMessageType.InquiryBioPointFingerPrint: return MessageType.InquiryBioPointFingerPrint;
                case BioPointMessageType.ExcludeBioPointFingerPrint: return MessageType.ExcludeBioPointFingerPrint;
                case BioPointMessageType.ExcludeFingerPrintList: return MessageType.ExcludeFingerPrintList;
                case BioPointMessageType.Master: return MessageType.Master;
                case BioPointMessageType.ClearProgramming: return MessageType.ClearProgramming;
                case BioPointMessageType.Holiday: return MessageType.Holiday;
                case BioPointMessageType.CardList: return MessageType.CardList;
                case BioPointMessageType.RemoveItemCardList: return MessageType.RemoveItemCardList;
                case BioPointMessageType.ShiftTable: return MessageType.ShiftTable;
                case BioPointMessageType.AlarmRings: return MessageType.AlarmRings;
                case BioPointMessageType.MemoryFormat: return MessageType.MemoryFormat;
                case BioPointMessageType.AlternativeCode: return MessageType.AlternativeCode;
                case BioPointMessageType.RemoveAlternativeCode: return MessageType.RemoveAlternativeCode;
                case BioPointMessageType.JourneyWorking: return MessageType.JourneyWorking;
                case BioPointMessageType.SaveBufferPointer: return MessageType.SaveBufferPointer;
                case BioPointMessageType.InquiryMemoryFormat: return MessageType.InquiryMemoryFormat;
                case BioPointMessageType.ExcludeAllBlockedFingerPrints: return MessageType.ExcludeAllBlockedFingerPrints;
                case BioPointMessageType.RestoreCollectBufferPoint: return MessageType.RestoreCollectBufferPoint;
                case BioPointMessageType.GetOldStatus: return MessageType.GetOldStatus;
                case BioPointMessageType.StartBackupCollect: return MessageType.StartBackupCollect;
                case BioPointMessageType.ProgrammPrinterTicket: return MessageType.ProgrammPrinterTicket;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
        }

        /// <summary>
        /// Translates a generic type into the BioPoint code. Several types share a code (see
        /// BioPointMessageType).
        /// </summary>
        public static BioPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            switch (type)
            {
                case MessageType.StatusInquiry: return BioPointMessageType.InquiryStatus;
                case MessageType.StatusResponse: return BioPointMessageType.StatusResponse;
                case MessageType.Punch: return BioPointMessageType.Punch;
                case MessageType.OldStatusResponse: return BioPointMessageType.OldStatusResponse;
                case MessageType.CollectRemoving: return BioPointMessageType.CollectRemoving;
                case MessageType.CollectWithoutRemoving: return BioPointMessageType.CollectWithoutRemoving;
                case MessageType.Received: return BioPointMessageType.MessageReceived;
                case MessageType.Empty: return BioPointMessageType.Empty;
                case MessageType.OK: return BioPointMessageType.OK;
                case MessageType.Invalid: return BioPointMessageType.Invalid;
                case MessageType.SetDateAndDST: return BioPointMessageType.SetDateAndDST;
                case MessageType.EnableLogDeniedAccess: return BioPointMessageType.EnableLogDeniedAccess;
                case MessageType.ProgramLotterySampleRate: return BioPointMessageType.ProgramLotterySampleRate;
                case MessageType.ProgramTriggerType: return BioPointMessageType.ProgramTriggerType;
                case MessageType.ProgramBiometricReaderUse: return BioPointMessageType.ProgramBiometricReaderUse;
                case MessageType.CardEncryption: return BioPointMessageType.CardEncryption;
                case MessageType.ConfigureCard: return BioPointMessageType.ConfigureCard;
                case MessageType.Activation: return BioPointMessageType.Activation;
                case MessageType.ConfigureMessage: return BioPointMessageType.ConfigureMessage;
                case MessageType.InquiryCardFormat: return BioPointMessageType.InquiryCardFormat;
                case MessageType.CardFormatResponse: return BioPointMessageType.CardFormatResponse;
                case MessageType.InquiryBioPointFingerPrint: return BioPointMessageType.InquiryBioPointFingerPrint;
                case MessageType.BioPointFingerPrintResponse: return BioPointMessageType.BioPointFingerPrintResponseOrIncludeFingerPrint;
                case MessageType.IncludeBioPointFingerPrint: return BioPointMessageType.BioPointFingerPrintResponseOrIncludeFingerPrint;
                case MessageType.ConfirmationReceiptBioPointFingerPrint: return BioPointMessageType.ConfirmationReceiptBioPointFingerPrint;
                case MessageType.ExcludeBioPointFingerPrint: return BioPointMessageType.ExcludeBioPointFingerPrint;
                case MessageType.ExcludeFingerPrintList: return BioPointMessageType.ExcludeFingerPrintList;
                case MessageType.ExcludeAllBlockedFingerPrints: return BioPointMessageType.ExcludeAllBlockedFingerPrints;
                case MessageType.Master: return BioPointMessageType.Master;
                case MessageType.ClearProgramming: return BioPointMessageType.ClearProgramming;
                case MessageType.Holiday: return BioPointMessageType.Holiday;
                case MessageType.CardList: return BioPointMessageType.CardList;
                case MessageType.RemoveItemCardList: return BioPointMessageType.RemoveItemCardList;
                case MessageType.ShiftTable: return BioPointMessageType.ShiftTable;
                case MessageType.AlarmRings: return BioPointMessageType.AlarmRings;
                case MessageType.MemoryFormat: return BioPointMessageType.MemoryFormat;
                case MessageType.AlternativeCode: return BioPointMessageType.AlternativeCode;
                case MessageType.RemoveAlternativeCode: return BioPointMessageType.RemoveAlternativeCode;
                case MessageType.JourneyWorking: return BioPointMessageType.JourneyWorking;
                case MessageType.SaveBufferPointer: return BioPointMessageType.SaveBufferPointer;
                case MessageType.InquiryMemoryFormat: return BioPointMessageType.InquiryMemoryFormat;
                case MessageType.MemoryFormatResponse: return BioPointMessageType.MemoryFormatResponse;
                case MessageType.RestoreCollectBufferPoint: return BioPointMessageType.RestoreCollectBufferPoint;
                case MessageType.GetOldStatus: return BioPointMessageType.GetOldStatus;
                case MessageType.StartBackupCollect: return BioPointMessageType.StartBackupCollect;
                case MessageType.ProgrammPrinterTicket: return BioPointMessageType.ProgrammPrinterTicket;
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
        /// Parses one received frame, still escaped, as GetPackets or GetSpecificFirstPacket cut
        /// it. A zero length leaves Data unset; the checksum is stored as read.
        /// </summary>
        public static BioPointPacket PacketFactory(byte[] packet)
        {
            if (packet == null || packet.Length < BIOPOINT_PACKET_SIZE)
            {
                throw new ArgumentException("Packet is too short.");
            }
            packet = RemoveScapes(packet);

            BioPointPacket pkt = new BioPointPacket();
            int pos = 1;
            pkt.watchAddress = (packet[pos++] << 8) + packet[pos++];
            pkt.Function = SpecificToGenericMessageType((BioPointMessageType)packet[pos++]);
            pkt.timeStamp = packet[pos++];
            int length = (packet[pos++] << 8) + packet[pos++];
            pkt.data = ReadPayload(packet, pos, length, pkt.Function, MessageFactory);
            pkt.checkSum = packet[pos + length];
            return pkt;
        }

        /// <summary>
        /// Serializes in frame order and escapes; the result can be longer than GetPacketSize.
        /// </summary>
        public override byte[] GetPacket()
        {
            return InsertScapes(BuildFrame());
        }

        /// <summary>
        /// Cuts complete frames from the front of data and returns the first one whose message
        /// number is checkMessageNumber (any frame when it is 0), still escaped. The frames before
        /// it are dropped; with no complete frame it returns null and leaves data as it is.
        /// </summary>
        public override byte[] GetSpecificFirstPacket(ref byte[] data, byte checkMessageNumber)
        {
            return CutSpecificFirstPacket(ref data, checkMessageNumber, MESSAGE_NUMBER_POSITION);
        }

        private byte[] BuildFrame()
        {
            byte[] header = { (byte)(watchAddress >> 8), (byte)watchAddress, GetFunction(), timeStamp };
            return BuildFrame(header, data);
        }

        #endregion

        #region Framing shared with MicroPoint and MiniPoint

        /// <summary>
        /// Lays out an unescaped frame: START_ID, the header (address, function and message
        /// number), the payload length high byte first, the payload, the checksum (XOR of every
        /// byte between START_ID and the checksum) and STOP_ID. A null message or payload counts
        /// as empty.
        /// </summary>
        internal static byte[] BuildFrame(byte[] header, AbstractMessage msg)
        {
            byte[] payload = (msg == null ? null : msg.GetData()) ?? new byte[0];
            byte[] frame = new byte[header.Length + payload.Length + 5];
            int pos = 0;

            frame[pos++] = START_ID;
            Array.Copy(header, 0, frame, pos, header.Length);
            pos += header.Length;
            frame[pos++] = (byte)(payload.Length >> 8);
            frame[pos++] = (byte)payload.Length;
            Array.Copy(payload, 0, frame, pos, payload.Length);
            pos += payload.Length;

            byte sum = 0;
            for (int i = 1; i < pos; i++)
            {
                sum ^= frame[i];
            }
            frame[pos++] = sum;
            frame[pos] = STOP_ID;
            return frame;
        }

        /// <summary>
        /// Reads the payload of an unescaped frame at pos and builds its message with the family's
        /// factory; null when the length is 0.
        /// </summary>
        internal static AbstractMessage ReadPayload(byte[] packet, int pos, int length, MessageType function, Func<MessageType, byte[], AbstractMessage> messageFactory)
        {
            // The payload must leave room for the checksum and the stop byte.
            if (length > packet.Length - pos - 2)
            {
                throw new ArgumentException("Packet data length exceeds packet size.");
            }
            if (length == 0)
            {
                return null;
            }
            byte[] payload = new byte[length];
            Array.Copy(packet, pos, payload, 0, length);
            return messageFactory(function, payload);
        }

        /// <summary>
        /// Escapes every byte between the first and the last: START_ID becomes 0x10 0x2E, STOP_ID
        /// 0x10 0x20 and 0x10 becomes 0x10 0x40.
        /// </summary>
        internal static byte[] InsertScapes(byte[] frame)
        {
            List<byte> escaped = new List<byte>(frame.Length + 8);
            escaped.Add(frame[0]);
            for (int i = 1; i < frame.Length - 1; i++)
            {
                if (frame[i] == START_ID)
                {
                    escaped.Add(ESCAPE);
                    escaped.Add(0x2E);
                }
                else if (frame[i] == STOP_ID)
                {
                    escaped.Add(ESCAPE);
                    escaped.Add(0x20);
                }
                else if (frame[i] == ESCAPE)
                {
                    escaped.Add(ESCAPE);
                    escaped.Add(0x40);
                }
                else
                {
                    escaped.Add(frame[i]);
                }
            }
            escaped.Add(frame[frame.Length - 1]);
            return escaped.ToArray();
        }

        /// <summary>
        /// Reverses InsertScapes: each pair 0x10 x between the first and the last byte collapses
        /// back to one byte.
        /// </summary>
        internal static byte[] RemoveScapes(byte[] frame)
        {
            List<byte> plain = new List<byte>(frame.Length);
            plain.Add(frame[0]);
            for (int i = 1; i < frame.Length - 1; i++)
            {
                if (frame[i] == ESCAPE && i + 1 < frame.Length - 1)
                {
                    i++;
                    plain.Add(frame[i] == 0x2E ? START_ID : (frame[i] == 0x20 ? STOP_ID : ESCAPE));
                }
                else
                {
                    plain.Add(frame[i]);
                }
            }
            if (frame.Length > 1)
            {
                plain.Add(frame[frame.Length - 1]);
            }
            return plain.ToArray();
        }

        /// <summary>
        /// GetSpecificFirstPacket for a frame whose message number sits at messageNumberPosition of
        /// the unescaped frame. A frame runs from the last START_ID before the first STOP_ID to that
        /// STOP_ID; the escapes keep both markers out of a frame's inside.
        /// </summary>
        internal static byte[] CutSpecificFirstPacket(ref byte[] data, byte checkMessageNumber, int messageNumberPosition)
        {
            while (true)
            {
                int stop = Array.IndexOf(data, STOP_ID);
                if (stop < 0)
                {
                    return null;
                }
                int start = Array.LastIndexOf(data, START_ID, stop);

                byte[] frame = null;
                if (start >= 0)
                {
                    frame = new byte[stop - start + 1];
                    Array.Copy(data, start, frame, 0, frame.Length);
                }
                byte[] rest = new byte[data.Length - stop - 1];
                Array.Copy(data, stop + 1, rest, 0, rest.Length);
                data = rest;

                if (frame != null)
                {
                    byte[] plain = RemoveScapes(frame);
                    if (checkMessageNumber == 0 || (plain.Length > messageNumberPosition && plain[messageNumberPosition] == checkMessageNumber))
                    {
                        return frame;
                    }
                }
            }
        }

        #endregion
    }
}

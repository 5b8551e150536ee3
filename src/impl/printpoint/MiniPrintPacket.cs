/*
 * Frames, escapes and parses MiniPrint packets. For sending, a packet built from an address, a
 * generic MessageType and a message is laid out by GetPacket in this order: start byte, protocol
 * byte, device function code, time stamp, big-endian data size, payload, XOR checksum and end
 * byte. GetPacket then escapes the frame so that the start, end and escape bytes cannot appear
 * inside it. For receiving, PacketFactory(byte[]) removes the escapes, reads the same fields back
 * and builds the payload object through MessageFactory. The two mapping methods translate between
 * the generic MessageType and the device's PrintPointMessageType codes, and any value outside
 * their switches throws NotImplementedException.
 */
using org.pelravio.brividex.watchComm.impl.printpoint;
using System;
using org.pelravio.brividex.watchComm.api;
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// MiniPrint packet.
    /// </summary>
    class MiniPrintPacket : AbstractPacket
    {
        /// <summary>
        /// Frame start byte (0xF8). Both escape routines write it back as the first byte, and any
        /// copy of it inside the frame is escaped as 0x10 0x28.
        /// </summary>
        private const byte START_ID = 248;
        /// <summary>
        /// Second byte of every outgoing frame and the first value folded into the checksum.
        /// Incoming frames skip this byte without comparing it.
        /// </summary>
        private const byte PROTOCOL_TYPE = 160;
        /// <summary>
        /// Fixed overhead of an unescaped frame: start, protocol, function, time stamp, two size
        /// bytes, checksum and end byte, eight in all. It is also the minimum length an incoming
        /// frame must have.
        /// </summary>
        private const int PRINTPOINT_PACKET_SIZE = 8;

        /// <summary>
        /// Builds a packet for sending. The time stamp is taken once from
        /// AbstractProtocol.GetTimeStamp at construction and goes into both the frame and the
        /// checksum.
        /// </summary>
        public MiniPrintPacket(byte address, MessageType function, AbstractMessage msg)
        {
            StartID = START_ID;
            data = msg;
            Function = function;
            timeStamp = AbstractProtocol.GetTimeStamp();
            this.watchAddress = address;
        }
        /// <summary>
        /// Empty packet used by PacketFactory(byte[]), which then fills the function, time stamp,
        /// data and checksum from the received bytes.
        /// </summary>
        public MiniPrintPacket()
        {
            StartID = START_ID;
        }

        /// <summary>
        /// Gets the packet size.
        /// </summary>
        /// <returns>The packet size.</returns>
        protected override int GetPacketSize()
        {
            // Unescaped frame length is eight fixed bytes plus the message size, so a 3-byte
            // message gives 11. The escaped frame returned by GetPacket can be longer.
            return PRINTPOINT_PACKET_SIZE + ((data == null) ? 0 : data.GetSize());
        }

        /// <summary>
        /// Gets the function.
        /// </summary>
        /// <returns>The function.</returns>
        public override byte GetFunction()
        {
            // Converts the generic type into the device code sent as the third frame byte and
            // folded into the checksum. A type with no mapping throws NotImplementedException.
            return (byte)GenericToSpecificMessageType(type);
        }

        /// <summary>
        /// Packets the factory.
        /// </summary>
        /// <returns>The factory.</returns>
        /// <param name="type">Type.</param>
        /// <param name="watchAddress">Watch address.</param>
        public static PrintPointPacket PacketFactory(MessageType type, byte watchAddress)
        {
            // Builds an empty outgoing message of the given type. The caller fills its fields
            // before the packet is sent.
            // Data is null because here the message is built for sending, not parsed.
            AbstractMessage msg = MessageFactory(type, null);
            // The empty message is wrapped in a PrintPointPacket that carries the given watch
            // address and type.
            return new PrintPointPacket(watchAddress, type, msg);
        }

        /// <summary>
        /// Messages the factory.
        /// </summary>
        /// <returns>The factory.</returns>
        /// <param name="data">Data.</param>
        /// <param name="type">Type.</param>
        public static AbstractMessage MessageFactory(MessageType type, byte[] data)
        {
            // Maps a generic type to the object that holds its payload. Types the device sends
            // back get the received bytes to parse. Types built for sending get an empty object
            // that the caller fills.
            AbstractMessage msg = null;
            switch (type)
            {
                case MessageType.Invalid:
                    msg = new PrintPointInvalidMessage(data);
                    break;
                // Every command in this group shares NoDataMessage. Giving one of them a payload
                // means moving it to its own case.
                case MessageType.REPPlacesInMaintenance:
                case MessageType.FirmwareTransmissionEnd:
                case MessageType.Finished:
                case MessageType.ExcludeFingerPrintList:
                case MessageType.ExcludeFingerPrintWithoutEmployee:
                case MessageType.InquiryEmployer:
                case MessageType.InquiryRandomNumber:
                case MessageType.InquirySerialNumberOfREPAndMemory:
                case MessageType.ConfirmationReceiptMRPRecords:
                case MessageType.ConfirmationReceiptFingerPrint:
                case MessageType.CleanCredentialsList:
                case MessageType.CleanMasterList:
                case MessageType.CleanDisplayMessage:
                case MessageType.InquiryImediateStatus:
                case MessageType.InquiryEmployeeList:
                case MessageType.ConfirmationReceiptEmployeeList:
                case MessageType.StatusInquiry:
                case MessageType.EmployeesTotalProgrammingBegin:
                case MessageType.EmployeesTotalProgrammingEnd:
                case MessageType.CleanEssentialVariables:
                case MessageType.RebuildEmployeesTable:
                case MessageType.ActivateBootLoader:
                case MessageType.GetMAC:
                case MessageType.InquiryEvent:
                case MessageType.ConfirmEvent:
                case MessageType.InquiryMRPEventLog:
                    msg = new NoDataMessage();
                    break;
                // Outgoing types that carry fields get an empty instance of their own class, and
                // the caller sets the fields before the frame is built.
                case MessageType.SetDateTime:
                    msg = new PrintPointDateTimeMessage();
                    break;
                case MessageType.RepositioningMRPRecordsPointer:
                    msg = new PrintPointRepositioningMRPRecordsPointerMessage();
                    break;
                case MessageType.HandlesFingerPrint:
                case MessageType.HandlesFingerPrintGeneric:
                    // The command is passed because the fingerprint message class lays out the
                    // plain and the generic (block) command differently.
                    msg = new PrintPointFingerPrintMessage(type);
                    break;
                case MessageType.FingerPrintResponse:
                case MessageType.GenericFingerPrintResponse:
                    // The received bytes are parsed here. The type is still passed because one
                    // class serves both the plain and the generic fingerprint response.
                    msg = new PrintPointFingerPrintMessage(data, type);
                    break;
                case MessageType.SendDisplayMessage:
                    msg = new PrintPointSendDisplayMessage_Message();
                    break;
                case MessageType.ChangeEmployer:
                    msg = new PrintPointEmployerMessage();
                    break;
                case MessageType.FirstActivation:
                    msg = new PrintPointFirstActivationMessage();
                    break;
                case MessageType.PrintPointActivation:
                    msg = new PrintPointActivationMessage();
                    break;
                case MessageType.SendMACAddress:
                    msg = new PrintPointSendMACAddressMessage();
                    break;
                case MessageType.InquiryFingerPrint:
                case MessageType.InquiryGenericFingerprint:
                    msg = new PrintPointInquiryFingerPrintMessage();
                    break;
                case MessageType.InquiryEmployerResponse:
                    // InquiryEmployerResponse reuses the employer class that ChangeEmployer builds
                    // empty, but this time with the received bytes.
                    msg = new PrintPointEmployerMessage(data);
                    break;
                case MessageType.InquiryRandomNumberResponse:
                    // This response class and a few others below come from the business namespace
                    // rather than printpoint, so they are written with full names.
                    msg = new org.pelravio.brividex.watchComm.business.RandomNumberResponse(data);
                    break;
                case MessageType.InquirySerialNumberOfREPAndMemoryResponse:
                    msg = new PrintPointInquirySerialNumberOfREPAndMemoryResponse(data);
                    break;
                case MessageType.StatusResponse:
                    msg = new PrintPointStatusMessage(data);
                    break;
                case MessageType.Settings:
                    msg = new PrintPointConfigurationMessage();
                    break;
                case MessageType.ParcialSettings:
                    msg = new PrintPointParcialConfigurationMessage();
                    break;
                case MessageType.Master:
                    msg = new PrintPointIncludeMasterMessage();
                    break;
                case MessageType.HandlesCredential:
                    msg = new PrintPointCredentialMessage();
                    break;
                case MessageType.HandlesCard:
                    msg = new PrintPointHandleEmployeeMessage();
                    break;
                case MessageType.InquiryMRPRegisters:
                    msg = new PrintPointMRPRecordsMessage();
                    break;
                case MessageType.MRPRegistersResponse:
                    msg = new PrintPointMRPRecordsResponse(data);
                    break;
                case MessageType.FirmwareTransmissionStart:
                    msg = new PrintPointFirmwareTransmissionStartMessage();
                    break;
                case MessageType.SendFirmwareBlock:
                    msg = new PrintPointSendFirmwareBlockMessage();
                    break;
                case MessageType.SendSerialNumber:
                    msg = new PrintPointSendSerialNumberMessage();
                    break;
                case MessageType.InquiryImediateStatusResponse:
                    msg = new org.pelravio.brividex.watchComm.business.ImmediateStatusResponse(data);
                    break;
                case MessageType.SendEmployeeRecords:
                    msg = new PrintPointInquiryEmployeeListResponse(data);
                    break;
                case MessageType.HardwareTestCollection:
                    msg = new PrintPointHardwareTestCollectionMessage();
                    break;
                case MessageType.HardwareTestCollectionResponse:
                    msg = new org.pelravio.brividex.watchComm.business.HardwareTestCollectionResponse(data);
                    break;
                case MessageType.GetMACResponse:
                    msg = new org.pelravio.brividex.watchComm.business.GetMACResponse(data);
                    break;
                case MessageType.ExchangeSealREP:
                    msg = new PrintPointExchangeSealREP();
                    break;
                case MessageType.EventRegister:
                    msg = new PrintPointEvent(data);
                    break;
                case MessageType.MRPEventLog:
                    msg = new PrintPointMRPEventLog(data);
                    break;
                // A new MessageType needs a case here as well as in the mapping methods below, or
                // building or parsing it throws.
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
            return msg;
        }
        /// <summary>
        /// Specifics to generic message type.
        /// </summary>
        /// <returns>The to generic message type.</returns>
        /// <param name="type">Type.</param>
        public static MessageType SpecificToGenericMessageType(PrintPointMessageType type)
        {
            // Maps a device code read from a received frame to the generic type. Only codes the
            // device sends back are listed; Error becomes Invalid and EndFingerPrints becomes
            // EndFingerPrintRegisters. Any other value, including one cast from an unknown byte,
            // throws NotImplementedException, so PacketFactory(byte[]) fails for that frame.
            MessageType msgTp;
            switch (type)
            {
                case PrintPointMessageType.OK:
                    msgTp = MessageType.OK;
                    break;
                case PrintPointMessageType.Error:
                    msgTp = MessageType.Invalid;
                    break;
                case PrintPointMessageType.GetMACResponse:
                    msgTp = MessageType.GetMACResponse;
                    break;
                case PrintPointMessageType.FingerPrintResponse:
                    msgTp = MessageType.FingerPrintResponse;
                    break;
                case PrintPointMessageType.GenericFingerPrintResponse:
                    msgTp = MessageType.GenericFingerPrintResponse;
                    break;
                case PrintPointMessageType.EndFingerPrints:
                    msgTp = MessageType.EndFingerPrintRegisters;
                    break;
                case PrintPointMessageType.InquiryEmployerResponse:
                    msgTp = MessageType.InquiryEmployerResponse;
                    break;
                case PrintPointMessageType.InquiryRandomNumberResponse:
                    msgTp = MessageType.InquiryRandomNumberResponse;
                    break;
                case PrintPointMessageType.InquirySerialNumberOfREPAndMemoryResponse:
                    msgTp = MessageType.InquirySerialNumberOfREPAndMemoryResponse;
                    break;
                case PrintPointMessageType.StatusResponse:
                    msgTp = MessageType.StatusResponse;
                    break;
                case PrintPointMessageType.MRPRegistersResponse:
                    msgTp = MessageType.MRPRegistersResponse;
                    break;
                case PrintPointMessageType.ConfirmationReceiptMRPRecords:
                    msgTp = MessageType.ConfirmationReceiptMRPRecords;
                    break;
                case PrintPointMessageType.EndMRPRegisters:
                    msgTp = MessageType.EndMRPRegisters;
                    break;
                case PrintPointMessageType.InquiryImediateStatusResponse:
                    msgTp = MessageType.InquiryImediateStatusResponse;
                    break;
                case PrintPointMessageType.SendEmployeeRecords:
                    msgTp = MessageType.SendEmployeeRecords;
                    break;
                case PrintPointMessageType.EndEmployeeRecords:
                    msgTp = MessageType.EndEmployeeRecords;
                    break;
                case PrintPointMessageType.HardwareTestCollectionResponse:
                    msgTp = MessageType.HardwareTestCollectionResponse;
                    break;
                case PrintPointMessageType.EventRegister:
                    msgTp = MessageType.EventRegister;
                    break;
                case PrintPointMessageType.MRPEventLog:
                    msgTp = MessageType.MRPEventLog;
                    break;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
            return msgTp;
        }
        /// <summary>
        /// Maps the MessageType to PrintPointMessageType
        /// </summary>
        /// <param name="type">MessageType</param>
        /// <returns>PrintPointMessageType</returns>
        public static PrintPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            // Maps a generic type to the device code used in outgoing frames. Most names match,
            // but several differ, such as SetDateTime to SetDate, StatusInquiry to InquiryStatus,
            // Master to IncludeMasterInList, HandlesCredential to InsertOrDeleteCredentialInList
            // and HandlesCard to InsertOrDeleteEmployees. Types without a case throw
            // NotImplementedException.
            PrintPointMessageType watchTypeConv;
            switch (type)
            {
                case MessageType.SetDateTime:
                    watchTypeConv = PrintPointMessageType.SetDate;
                    break;
                case MessageType.OK:
                    watchTypeConv = PrintPointMessageType.OK;
                    break;
                case MessageType.Invalid:
                    watchTypeConv = PrintPointMessageType.Error;
                    break;
                case MessageType.EmployeesTotalProgrammingBegin:
                    watchTypeConv = PrintPointMessageType.EmployeesTotalProgrammingBegin;
                    break;
                case MessageType.EmployeesTotalProgrammingEnd:
                    watchTypeConv = PrintPointMessageType.EmployeesTotalProgrammingEnd;
                    break;
                case MessageType.CleanCredentialsList:
                    watchTypeConv = PrintPointMessageType.CleanCredentialsList;
                    break;
                case MessageType.ConfirmationReceiptFingerPrint:
                    watchTypeConv = PrintPointMessageType.ConfirmationReceiptFingerPrint;
                    break;
                case MessageType.CleanMasterList:
                    watchTypeConv = PrintPointMessageType.CleanMasterList;
                    break;
                case MessageType.CleanDisplayMessage:
                    watchTypeConv = PrintPointMessageType.CleanDisplayMessage;
                    break;
                case MessageType.RepositioningMRPRecordsPointer:
                    watchTypeConv = PrintPointMessageType.RepositioningMRPRecordsPointer;
                    break;
                case MessageType.HandlesFingerPrint:
                    watchTypeConv = PrintPointMessageType.HandlesFingerPrint;
                    break;
                case MessageType.SendDisplayMessage:
                    watchTypeConv = PrintPointMessageType.SendDisplayMessage;
                    break;
                case MessageType.ChangeEmployer:
                    watchTypeConv = PrintPointMessageType.ChangeEmployer;
                    break;
                case MessageType.FirstActivation:
                    watchTypeConv = PrintPointMessageType.FirstActivation;
                    break;
                case MessageType.PrintPointActivation:
                    watchTypeConv = PrintPointMessageType.Activation;
                    break;
                case MessageType.SendMACAddress:
                    watchTypeConv = PrintPointMessageType.SendMACAddress;
                    break;
                case MessageType.InquiryFingerPrint:
                    watchTypeConv = PrintPointMessageType.InquiryFingerPrint;
                    break;
                case MessageType.InquiryGenericFingerprint:
                    watchTypeConv = PrintPointMessageType.InquiryGenericFingerprint;
                    break;
                case MessageType.FingerPrintResponse:
                    watchTypeConv = PrintPointMessageType.FingerPrintResponse;
                    break;
                case MessageType.GenericFingerPrintResponse:
                    watchTypeConv = PrintPointMessageType.GenericFingerPrintResponse;
                    break;
                case MessageType.EndFingerPrintRegisters:
                    watchTypeConv = PrintPointMessageType.EndFingerPrints;
                    break;
                case MessageType.InquiryEmployer:
                    watchTypeConv = PrintPointMessageType.InquiryEmployer;
                    break;
                case MessageType.InquiryEmployerResponse:
                    watchTypeConv = PrintPointMessageType.InquiryEmployerResponse;
                    break;
                case MessageType.InquiryRandomNumber:
                    watchTypeConv = PrintPointMessageType.InquiryRandomNumber;
                    break;
                case MessageType.InquiryRandomNumberResponse:
                    watchTypeConv = PrintPointMessageType.InquiryRandomNumberResponse;
                    break;
                case MessageType.InquirySerialNumberOfREPAndMemory:
                    watchTypeConv = PrintPointMessageType.InquirySerialNumberOfREPAndMemory;
                    break;
                case MessageType.InquirySerialNumberOfREPAndMemoryResponse:
                    watchTypeConv = PrintPointMessageType.InquirySerialNumberOfREPAndMemoryResponse;
                    break;
                case MessageType.StatusInquiry:
                    watchTypeConv = PrintPointMessageType.InquiryStatus;
                    break;
                case MessageType.StatusResponse:
                    watchTypeConv = PrintPointMessageType.StatusResponse;
                    break;
                case MessageType.Settings:
                    watchTypeConv = PrintPointMessageType.Settings;
                    break;
                case MessageType.ParcialSettings:
                    watchTypeConv = PrintPointMessageType.ParcialSettings;
                    break;
                case MessageType.Master:
                    watchTypeConv = PrintPointMessageType.IncludeMasterInList;
                    break;
                case MessageType.HandlesCredential:
                    watchTypeConv = PrintPointMessageType.InsertOrDeleteCredentialInList;
                    break;
                case MessageType.HandlesCard:
                    watchTypeConv = PrintPointMessageType.InsertOrDeleteEmployees;
                    break;
                case MessageType.InquiryMRPRegisters:
                    watchTypeConv = PrintPointMessageType.InquiryMRPRegisters;
                    break;
                case MessageType.MRPRegistersResponse:
                    watchTypeConv = PrintPointMessageType.MRPRegistersResponse;
                    break;
                case MessageType.ConfirmationReceiptMRPRecords:
                    watchTypeConv = PrintPointMessageType.ConfirmationReceiptMRPRecords;
                    break;
                case MessageType.EndMRPRegisters:
                    watchTypeConv = PrintPointMessageType.EndMRPRegisters;
                    break;
                case MessageType.FirmwareTransmissionStart:
                    watchTypeConv = PrintPointMessageType.FirmwareTransmissionStart;
                    break;
                case MessageType.FirmwareTransmissionEnd:
                    watchTypeConv = PrintPointMessageType.FirmwareTransmissionEnd;
                    break;
                case MessageType.SendFirmwareBlock:
                    watchTypeConv = PrintPointMessageType.SendFirmwareBlock;
                    break;
                case MessageType.EquipmentUnavailable:
                    watchTypeConv = PrintPointMessageType.EquipmentUnavailable;
                    break;
                case MessageType.Processing:
                    watchTypeConv = PrintPointMessageType.Processing;
                    break;
                case MessageType.Finished:
                    watchTypeConv = PrintPointMessageType.Finished;
                    break;
                case MessageType.ExcludeFingerPrintList:
                    watchTypeConv = PrintPointMessageType.ExcludeFingerPrintList;
                    break;
                case MessageType.ExcludeFingerPrintWithoutEmployee:
                    watchTypeConv = PrintPointMessageType.ExcludeFingerPrintWithoutEmployee;
                    break;
                case MessageType.SendSerialNumber:
                    watchTypeConv = PrintPointMessageType.SendSerialNumber;
                    break;
                case MessageType.InquiryImediateStatus:
                    watchTypeConv = PrintPointMessageType.InquiryImmediateStatus;
                    break;
                case MessageType.InquiryImediateStatusResponse:
                    watchTypeConv = PrintPointMessageType.InquiryImediateStatusResponse;
                    break;
                case MessageType.InquiryEmployeeList:
                    watchTypeConv = PrintPointMessageType.InquiryEmployeeList;
                    break;
                case MessageType.ConfirmationReceiptEmployeeList:
                    watchTypeConv = PrintPointMessageType.ConfirmationReceiptEmployeeList;
                    break;
                case MessageType.SendEmployeeRecords:
                    watchTypeConv = PrintPointMessageType.SendEmployeeRecords;
                    break;
                case MessageType.EndEmployeeRecords:
                    watchTypeConv = PrintPointMessageType.EndEmployeeRecords;
                    break;
                case MessageType.REPPlacesInMaintenance:
                    watchTypeConv = PrintPointMessageType.REPPlacesInMaintenance;
                    break;
                case MessageType.CleanEssentialVariables:
                    watchTypeConv = PrintPointMessageType.CleanEssentialVariables;
                    break;
                case MessageType.RebuildEmployeesTable:
                    watchTypeConv = PrintPointMessageType.RebuildEmployeesTable;
                    break;
                case MessageType.HardwareTestCollection:
                    watchTypeConv = PrintPointMessageType.HardwareTestCollection;
                    break;
                case MessageType.HardwareTestCollectionResponse:
                    watchTypeConv = PrintPointMessageType.HardwareTestCollectionResponse;
                    break;
                case MessageType.GetMAC:
                    watchTypeConv = PrintPointMessageType.InquirySerialNumberOfREPAndMemory;
                    break;
                case MessageType.GetMACResponse:
                    watchTypeConv = PrintPointMessageType.GetMACResponse;
                    break;
                case MessageType.ExchangeSealREP:
                    watchTypeConv = PrintPointMessageType.ExchangeSealREP;
                    break;
                case MessageType.ActivateBootLoader:
                    watchTypeConv = PrintPointMessageType.ActivateBootLoader;
                    break;
                case MessageType.InquiryEvent:
                    watchTypeConv = PrintPointMessageType.InquiryEvent;
                    break;
                case MessageType.ConfirmEvent:
                    watchTypeConv = PrintPointMessageType.ConfirmEvent;
                    break;
                case MessageType.EventRegister:
                    watchTypeConv = PrintPointMessageType.EventRegister;
                    break;
                case MessageType.InquiryMRPEventLog:
                    watchTypeConv = PrintPointMessageType.InquiryMRPEventLog;
                    break;
                case MessageType.MRPEventLog:
                    watchTypeConv = PrintPointMessageType.MRPEventLog;
                    break;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
            return watchTypeConv;
        }
        /// <summary>
        /// Inserts the scapes.
        /// </summary>
        /// <returns>The scapes.</returns>
        /// <param name="msg">Message.</param>
        private byte[] InsertScapes(byte[] msg)
        {
            // j walks the input and z is the next write position in the output. z runs ahead of j
            // by one for every escape written so far.
            int j = 1, z = 1;
            // The output starts at the input length and grows by one byte for each escaped byte,
            // so the final length is the input length plus the escape count.
            byte[] pkt = new byte[msg.Length];
            pkt[0] = START_ID;
            // Only the bytes between the first and the last are scanned. The start and end markers
            // therefore stay single, while the checksum just before the end marker is escaped like
            // the payload.
            for (j = 1; j < msg.Length - 1; ++j)
            {
                if (msg[j] == START_ID)
                {
                    // Each escape reallocates the buffer one byte longer, keeps the z bytes
                    // written so far and writes a two-byte pair at z, which moves z on by two.
                    byte[] pktTemp = new byte[(pkt.Length) + 1];
                    Array.Copy(pkt, pktTemp, z);
                    pktTemp[z++] = 0x10;
                    pktTemp[z++] = 0x28;
                    pkt = new byte[pktTemp.Length];
                    Array.Copy(pktTemp, pkt, pkt.Length);
                }
                else if (msg[j] == 0xF0)
                {
                    // An end marker 0xF0 inside the frame becomes 0x10 0x20.
                    byte[] pktTemp = new byte[pkt.Length + 1];
                    Array.Copy(pkt, pktTemp, z);
                    pktTemp[z++] = 0x10;
                    pktTemp[z++] = 0x20;
                    pkt = new byte[pktTemp.Length];
                    Array.Copy(pktTemp, pkt, pkt.Length);
                }
                else if (msg[j] == 0x10)
                {
                    // The escape prefix 0x10 is itself escaped as 0x10 0x40, so RemoveScapes can
                    // tell a literal 0x10 from the start of a pair.
                    byte[] pktTemp = new byte[pkt.Length + 1];
                    Array.Copy(pkt, pktTemp, z);
                    pktTemp[z++] = 0x10;
                    pktTemp[z++] = 0x40;
                    pkt = new byte[pktTemp.Length];
                    Array.Copy(pktTemp, pkt, pkt.Length);
                }
                else
                {
                    // Bytes that need no escape are copied one for one into the slot the input
                    // length already reserved.
                    pkt[z] = msg[j];
                    ++z;
                }
            }
            // After the loop z equals the last index, so the end marker fills the last slot. For
            // example, F8 A0 10 F0 becomes F8 A0 10 40 F0.
            pkt[pkt.Length - 1] = 0xF0;

            return pkt;
        }
        /// <summary>
        /// Removes the scapes.
        /// </summary>
        /// <returns>The scapes.</returns>
        /// <param name="msg">Message.</param>
        private static byte[] RemoveScapes(byte[] msg)
        {
            // Reverses InsertScapes: each 0x10 0x28, 0x10 0x20 or 0x10 0x40 pair collapses back to
            // 0xF8, 0xF0 or 0x10, and the buffer shrinks by one for each pair. A 0x10 followed by
            // any other byte is copied unchanged.
            int j = 1, z = 1;
            byte[] pkt = new byte[msg.Length];
            pkt[0] = START_ID;
 
            // The loop stops before the last byte, so msg[j + 1] stays within the array. The first
            // and last input bytes are never read; the output gets 0xF8 and 0xF0 in those places.
            while (j < msg.Length - 1)
            {
                if (msg[j] == 0x10 && msg[j + 1] == 0x28)
                {
                    byte[] pktTemp = new byte[(pkt.Length) - 1];
                    Array.Copy(pkt, pktTemp, z);
                    pktTemp[z] = START_ID;
                    pkt = new byte[pktTemp.Length];
                    Array.Copy(pktTemp, pkt, pkt.Length);
                    // This increment skips the second byte of the pair, and the shared ++j below
                    // moves past the first byte, so one output byte is written for two input
                    // bytes.
                    ++j;
                }
                else if (msg[j] == 0x10 && msg[j + 1] == 0x20)
                {
                    byte[] pktTemp = new byte[pkt.Length - 1];
                    Array.Copy(pkt, pktTemp, z);
                    pktTemp[z] = 0xF0;
                    pkt = new byte[pktTemp.Length];
                    Array.Copy(pktTemp, pkt, pkt.Length);
                    ++j;
                }
                else if (msg[j] == 0x10 && msg[j + 1] == 0x40)
                {
                    byte[] pktTemp = new byte[pkt.Length - 1];
                    Array.Copy(pkt, pktTemp, z);
                    pktTemp[z] = 0x10;
                    pkt = new byte[pktTemp.Length];
                    Array.Copy(pktTemp, pkt, pkt.Length);
                    ++j;
                }
                else
                {
                    pkt[z] = msg[j];
                }
                // j and z advance together here, so only the extra ++j inside a matched pair opens
                // the gap that the shrinking buffer absorbs.
                ++j;
                ++z;
            }
            // The end marker goes in the last slot of the shrunken buffer. For example, F8 A0 10
            // 40 F0 gives F8 A0 10 F0, one byte shorter.
            pkt[pkt.Length - 1] = 0xF0;

            return pkt;
        }
        /// <summary>
        /// Updates the check sum.
        /// </summary>
        protected override void UpdateCheckSum()
        {
            // XOR of the unescaped bytes between the start and end markers, leaving out the
            // checksum itself: protocol, function, time stamp, both size bytes and the payload.
            // With function 0x05, time stamp 0x01 and no payload, the result is 0xA0 ^ 0x05 ^ 0x01
            // = 0xA4.
            byte mycs = 0x00;
            mycs ^= PROTOCOL_TYPE;
            mycs ^= GetFunction();
            mycs ^= timeStamp;
            int size = GetDataSize();
            // XOR does not depend on order, so folding the low byte before the high byte matches
            // the big-endian order in the frame.
            mycs ^= (byte)(size);
            mycs ^= (byte)(size >> 8);

            // data must already be set here. Only its byte array may be null, and in that case the
            // payload is left out of the sum.
            byte[] msg = data.GetData();
            if (msg != null)
            {
                for (int i = 0; i < msg.Length; ++i)
                {
                    mycs ^= (msg[i]);
                }
            }
            checkSum = mycs;
        }

        /// <summary>
        /// Packets the factory is used to convert a 
        /// array of bytes in a POJO Packet
        /// </summary>
        /// <returns>Packet</returns>
        /// <param name="packet">Packet.</param>
        public static MiniPrintPacket PacketFactory(byte[] packet)
        {
            // Parses a received, still escaped frame into a packet. The lengths are checked both
            // before and after the escapes are removed.
            MiniPrintPacket pkt = new MiniPrintPacket();
            // Escaping only lengthens a frame, so an input shorter than eight bytes cannot hold a
            // frame even before the escapes are removed.
            if (packet == null || packet.Length < PRINTPOINT_PACKET_SIZE)
            {
                throw new ArgumentException("Packet is too short.", "packet");
            }
            // Removing escapes can shorten the frame below eight bytes, which is why the length is
            // checked a second time.
            packet = RemoveScapes(packet);
            if (packet.Length < PRINTPOINT_PACKET_SIZE)
            {
                throw new ArgumentException("Packet is too short.", "packet");
            }
            // Index 2 skips the start byte and the protocol byte. The protocol byte is not
            // compared with PROTOCOL_TYPE.
            int index = 2;
            pkt.watchAddress = 0;   //Address is ignored for MiniPrint
            // A function byte with no mapping makes SpecificToGenericMessageType throw
            // NotImplementedException, so the whole parse fails.
            pkt.Function = SpecificToGenericMessageType((PrintPointMessageType)packet[index++]);
            pkt.timeStamp = packet[index++];
            // The data size is big-endian, so the bytes 0x01 0x02 give 258.
            int size = packet[index++] << 8;
            size += packet[index++];

            // Makes sure the payload plus the eight fixed bytes fits the unescaped frame. A
            // 10-byte frame allows a size of at most 2, with the payload at indices 6 and 7 and
            // the checksum at 8.
            if (size > packet.Length - PRINTPOINT_PACKET_SIZE)
            {
                throw new ArgumentException("Packet data size exceeds packet length.", "packet");
            }

            // With a size of zero no message object is built, and Data keeps the value the new
            // packet had.
            if (size > 0)
            {
                byte[] message = new byte[size];
                for (int i = 0; i < size; ++i)
                {
                    message[i] = packet[index++];
                }
                // The payload bytes go to MessageFactory with the generic type just parsed, so
                // response types get the bytes to decode.
                pkt.Data = MessageFactory(pkt.Function, message);
            }
            // The checksum is read from the byte right after the payload and stored as it was
            // received.
            pkt.checkSum = packet[index++];
            return pkt;
        }

        /// <summary>
        /// Gets the packet.
        /// </summary>
        /// <returns>The packet.</returns>
        public override byte[] GetPacket()
        {
            // Lays out the unescaped frame field by field and returns it escaped. The layout
            // mirrors the order that PacketFactory(byte[]) reads.
            int size = 0, i = 0;
            byte[] packetData = null;
            // The array length comes from GetPacketSize, which uses data.GetSize(). That value
            // must equal the length of data.GetData() and GetDataSize(), or the checksum and end
            // marker will not land in the last two slots.
            size = GetPacketSize();
            packetData = new byte[size];

            packetData[i] = START_ID;
            ++i;
            packetData[i] = PROTOCOL_TYPE;
            ++i;
            packetData[i] = GetFunction();
            ++i;
            packetData[i] = timeStamp;
            ++i;
            int dataSize = GetDataSize();
            // The size is written high byte first, the same order that PacketFactory(byte[]) reads
            // it back.
            packetData[i] = (byte)(dataSize >> 8);
            ++i;
            packetData[i] = (byte)(dataSize);
            ++i;
            // data must be set here. A null byte array from it adds no payload bytes.
            byte[] payload = data.GetData();
            if (payload != null)
            {
                foreach (byte b in payload)
                {
                    packetData[i] = b;
                    ++i;
                }
            }
            // The checksum goes just before the end marker, the same slot that
            // PacketFactory(byte[]) reads it from.
            packetData[i] = CheckSum;
            ++i;
            packetData[i] = 0xF0;

            // Escaping happens last, over the whole frame. For example, a one-byte payload 0xF0
            // gives a 9-byte frame in which that byte becomes 0x10 0x20, so 10 bytes are returned.
            return InsertScapes(packetData);
        }
    }
}

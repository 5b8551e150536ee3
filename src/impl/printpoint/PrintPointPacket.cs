/*
 * Encodes and decodes PrintPoint frames: a start byte, a protocol byte, a function code, a
 * timestamp, a big-endian payload length, the payload, an XOR checksum and a stop byte, with
 * start, stop and 0x10 bytes inside the frame escaped. Outgoing packets come from
 * PacketFactory(type, address), which picks a message through MessageFactory; GetPacket then lays
 * out the raw frame and passes it through InsertScapes. Incoming bytes go through
 * PacketFactory(byte[]), which undoes the escaping with RemoveScapes, decodes the function code
 * with SpecificToGenericMessageType and hands the payload to MessageFactory.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    class PrintPointPacket : AbstractPacket
    {
        /// <summary>
        /// Opens every frame; inside the frame body this value is sent as the pair 0x10 0x28.
        /// </summary>
        const byte START_ID = 0xF8;
        /// <summary>
        /// Closes every frame; inside the frame body this value is sent as the pair 0x10 0x20.
        /// </summary>
        const byte STOP_ID = 0xF0;
        /// <summary>
        /// Fixed second byte of each outgoing frame and the first term of the checksum;
        /// PacketFactory(byte[]) steps over it without checking it.
        /// </summary>
        const byte PROTOCOL_TYPE = 0xA0;
        /// <summary>
        /// Count of fixed bytes in an unescaped frame: start, protocol, function, timestamp, two
        /// length bytes, checksum and stop. It is also the shortest input PacketFactory(byte[])
        /// accepts.
        /// </summary>
        const int PRINTPOINT_PACKET_SIZE = 8;

        /// <summary>
        /// Builds an outgoing packet; msg supplies the payload used by GetPacketSize, GetPacket and
        /// UpdateCheckSum.
        /// </summary>
        public PrintPointPacket(byte address, MessageType function, AbstractMessage msg)
        {
            this.StartID = START_ID;
            this.StopID = STOP_ID;

            this.data = msg;

            this.Function = function;
            // Each packet gets its own timestamp byte, which GetPacket writes as the fourth frame
            // byte and UpdateCheckSum XORs in.
            this.timeStamp = AbstractProtocol.GetTimeStamp();
            // The address stays on the object; GetPacket does not place it in the frame.
            this.watchAddress = address;
        }

        /// <summary>
        /// Used by PacketFactory(byte[]), which fills the remaining fields from the received bytes.
        /// </summary>
        public PrintPointPacket()
        {
            this.StartID = START_ID;
            this.StopID = STOP_ID;
        }

        protected override int GetPacketSize()
        {
            // Size of the unescaped frame: a 5-byte payload gives 8 + 5 = 13 bytes, and escaping
            // in GetPacket can add more.
            return PRINTPOINT_PACKET_SIZE + (data == null ? 0 : data.GetSize());
        }

        public override byte GetFunction()
        {
            // Wire code for the packet's type, taken from GenericToSpecificMessageType; a type
            // without a case there throws NotImplementedException, which also stops GetPacket and
            // UpdateCheckSum.
            return (byte)GenericToSpecificMessageType(type);
        }

        /// <summary>
        /// Creates an outgoing packet whose message comes from MessageFactory with no payload
        /// bytes. Types that MessageFactory has no case for, such as Processing or
        /// EquipmentUnavailable, throw here even though GenericToSpecificMessageType can encode
        /// them.
        /// </summary>
        public static PrintPointPacket PacketFactory(MessageType type, byte watchAddress)
        {
            AbstractMessage msg = MessageFactory(type, null);
            return new PrintPointPacket(watchAddress, type, msg);
        }

        /// <summary>
        /// Picks the message class for a generic type. Request types get parameterless
        /// constructors; reply types get constructors that take the payload, which is null when
        /// called from PacketFactory(type, address) and the decoded bytes when called from
        /// PacketFactory(byte[]).
        /// </summary>
        public static AbstractMessage MessageFactory(MessageType type, byte[] data)
        {
            AbstractMessage msg = null;

            switch (type)
            {
                // Error replies are mapped to Invalid by SpecificToGenericMessageType, so a
                // received error payload lands here.
                case MessageType.Invalid:
                    msg = new PrintPointInvalidMessage(data);
                    break;
                // Commands without a payload share NoDataMessage; the data argument is ignored for
                // all of them, and only the code from GenericToSpecificMessageType tells them
                // apart on the wire.
                case MessageType.StatusInquiry:
                case MessageType.EmployeesTotalProgrammingBegin:
                case MessageType.EmployeesTotalProgrammingEnd:
                case MessageType.ConfirmationReceiptMRPRecords:
                case MessageType.ConfirmationReceiptFingerPrint:
                case MessageType.CleanCredentialsList:
                case MessageType.CleanMasterList:
                case MessageType.CleanDisplayMessage:
                case MessageType.InquiryEmployer:
                case MessageType.InquiryRandomNumber:
                case MessageType.InquirySerialNumberOfREPAndMemory:
                case MessageType.FirmwareTransmissionEnd:
                case MessageType.Finished:
                case MessageType.ExcludeFingerPrintList:
                case MessageType.ExcludeFingerPrintWithoutEmployee:
                case MessageType.InquiryImediateStatus:
                case MessageType.InquiryEmployeeList:
                case MessageType.ConfirmationReceiptEmployeeList:
                case MessageType.REPPlacesInMaintenance:
                case MessageType.CleanEssentialVariables:
                case MessageType.RebuildEmployeesTable:
                case MessageType.GetMAC:
                case MessageType.ActivateBootLoader:
                case MessageType.InquiryEvent:
                case MessageType.ConfirmEvent:
                case MessageType.InquiryMRPEventLog:
                case MessageType.CleanCostCenterList:
                    msg = new NoDataMessage();
                    break;
                case MessageType.SetDateTime:
                    msg = new PrintPointDateTimeMessage();
                    break;
                case MessageType.RepositioningMRPRecordsPointer:
                    msg = new PrintPointRepositioningMRPRecordsPointerMessage();
                    break;
                // Both fingerprint requests share one class and are told apart by the type passed
                // in; the two reply cases below also pass the received data.
                case MessageType.HandlesFingerPrint:
                    msg = new PrintPointFingerPrintMessage(MessageType.HandlesFingerPrint);
                    break;
                case MessageType.HandlesFingerPrintGeneric:
                    msg = new PrintPointFingerPrintMessage(MessageType.HandlesFingerPrintGeneric);
                    break;
                case MessageType.GenericFingerPrintResponse:
                    msg = new PrintPointFingerPrintMessage(data, MessageType.GenericFingerPrintResponse);
                    break;
                case MessageType.FingerPrintResponse:
                    msg = new PrintPointFingerPrintMessage(data, MessageType.FingerPrintResponse);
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
                // Both inquiries build the same message; on the wire they differ only through
                // GenericToSpecificMessageType.
                case MessageType.InquiryFingerPrint:
                case MessageType.InquiryGenericFingerprint:
                    msg = new PrintPointInquiryFingerPrintMessage();
                    break;
                // The employer reply reuses the class that ChangeEmployer builds, but through the
                // constructor that takes the received bytes.
                case MessageType.InquiryEmployerResponse:
                    msg = new PrintPointEmployerMessage(data);
                    break;
                case MessageType.InquiryRandomNumberResponse:
                    msg = new RandomNumberResponse(data);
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
                case MessageType.HandlesCardWithCostCenter:
                    msg = new PrintPointHandleEmployeeWithCostCenterMessage();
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
                    msg = new ImmediateStatusResponse(data);
                    break;
                case MessageType.SendEmployeeRecords:
                    msg = new PrintPointInquiryEmployeeListResponse(data);
                    break;
                case MessageType.HardwareTestCollection:
                    msg = new PrintPointHardwareTestCollectionMessage();
                    break;
                case MessageType.HardwareTestCollectionResponse:
                    msg = new HardwareTestCollectionResponse(data);
                    break;
                case MessageType.GetMACResponse:
                    msg = new GetMACResponse(data);
                    break;
                case MessageType.ExchangeSealREP:
                    msg = new PrintPointExchangeSealREP();
                    break;
                case MessageType.EventRegister:
                    msg = new PrintPointEvent(data);
                    break;
                // PrintPointMRPEventLog keeps the bytes as received and cannot produce data of its
                // own, so this type is usable only for replies.
                case MessageType.MRPEventLog:
                    msg = new PrintPointMRPEventLog(data);
                    break;
                case MessageType.HandlesCostCenter:
                    msg = new PrintPointCostCenterMessage();
                    break;
                // OK and the end markers EndMRPRegisters, EndEmployeeRecords and
                // EndFingerPrintRegisters have no case here, so they reach this throw whenever
                // MessageFactory is called for them.
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }

            return msg;
        }

        /// <summary>
        /// Decodes the function byte of a received frame. Only reply codes are covered, so any
        /// other byte, including a value outside the enum after the cast in PacketFactory(byte[]),
        /// throws NotImplementedException and the frame is rejected.
        /// </summary>
        public static MessageType SpecificToGenericMessageType(PrintPointMessageType type)
        {
            switch (type)
            {
                case PrintPointMessageType.OK: return MessageType.OK;
                // Device errors come out as the generic Invalid type.
                case PrintPointMessageType.Error: return MessageType.Invalid;
                case PrintPointMessageType.GetMACResponse: return MessageType.GetMACResponse;
                case PrintPointMessageType.FingerPrintResponse: return MessageType.FingerPrintResponse;
                case PrintPointMessageType.GenericFingerPrintResponse: return MessageType.GenericFingerPrintResponse;
                case PrintPointMessageType.EndFingerPrints: return MessageType.EndFingerPrintRegisters;
                case PrintPointMessageType.InquiryEmployerResponse: return MessageType.InquiryEmployerResponse;
                case PrintPointMessageType.InquiryRandomNumberResponse: return MessageType.InquiryRandomNumberResponse;
                case PrintPointMessageType.InquirySerialNumberOfREPAndMemoryResponse: return MessageType.InquirySerialNumberOfREPAndMemoryResponse;
                case PrintPointMessageType.StatusResponse: return MessageType.StatusResponse;
                case PrintPointMessageType.MRPRegistersResponse: return MessageType.MRPRegistersResponse;
                case PrintPointMessageType.ConfirmationReceiptMRPRecords: return MessageType.ConfirmationReceiptMRPRecords;
                case PrintPointMessageType.EndMRPRegisters: return MessageType.EndMRPRegisters;
                case PrintPointMessageType.InquiryImediateStatusResponse: return MessageType.InquiryImediateStatusResponse;
                case PrintPointMessageType.SendEmployeeRecords: return MessageType.SendEmployeeRecords;
                case PrintPointMessageType.EndEmployeeRecords: return MessageType.EndEmployeeRecords;
                case PrintPointMessageType.HardwareTestCollectionResponse: return MessageType.HardwareTestCollectionResponse;
                case PrintPointMessageType.EventRegister: return MessageType.EventRegister;
                case PrintPointMessageType.MRPEventLog: return MessageType.MRPEventLog;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
        }

        /// <summary>
        /// Encodes a generic type as a function byte. It covers requests and replies alike, so it
        /// is wider than SpecificToGenericMessageType, and not every code it returns can be decoded
        /// back.
        /// </summary>
        public static PrintPointMessageType GenericToSpecificMessageType(MessageType type)
        {
            switch (type)
            {
                // Names differ between the two enums in places, such as SetDateTime to SetDate or
                // StatusInquiry to InquiryStatus; the pairing is fixed by these cases, not by
                // name.
                case MessageType.SetDateTime: return PrintPointMessageType.SetDate;
                case MessageType.OK: return PrintPointMessageType.OK;
                case MessageType.Invalid: return PrintPointMessageType.Error;
                case MessageType.EmployeesTotalProgrammingBegin: return PrintPointMessageType.EmployeesTotalProgrammingBegin;
                case MessageType.EmployeesTotalProgrammingEnd: return PrintPointMessageType.EmployeesTotalProgrammingEnd;
                case MessageType.CleanCredentialsList: return PrintPointMessageType.CleanCredentialsList;
                case MessageType.ConfirmationReceiptFingerPrint: return PrintPointMessageType.ConfirmationReceiptFingerPrint;
                case MessageType.CleanMasterList: return PrintPointMessageType.CleanMasterList;
                case MessageType.CleanDisplayMessage: return PrintPointMessageType.CleanDisplayMessage;
                case MessageType.RepositioningMRPRecordsPointer: return PrintPointMessageType.RepositioningMRPRecordsPointer;
                case MessageType.HandlesFingerPrint: return PrintPointMessageType.HandlesFingerPrint;
                case MessageType.HandlesFingerPrintGeneric: return PrintPointMessageType.HandlesFingerPrintGeneric;
                case MessageType.SendDisplayMessage: return PrintPointMessageType.SendDisplayMessage;
                case MessageType.ChangeEmployer: return PrintPointMessageType.ChangeEmployer;
                case MessageType.FirstActivation: return PrintPointMessageType.FirstActivation;
                case MessageType.PrintPointActivation: return PrintPointMessageType.Activation;
                case MessageType.SendMACAddress: return PrintPointMessageType.SendMACAddress;
                case MessageType.InquiryFingerPrint: return PrintPointMessageType.InquiryFingerPrint;
                case MessageType.InquiryGenericFingerprint: return PrintPointMessageType.InquiryGenericFingerprint;
                case MessageType.FingerPrintResponse: return PrintPointMessageType.FingerPrintResponse;
                case MessageType.GenericFingerPrintResponse: return PrintPointMessageType.GenericFingerPrintResponse;
                case MessageType.EndFingerPrintRegisters: return PrintPointMessageType.EndFingerPrints;
                case MessageType.InquiryEmployer: return PrintPointMessageType.InquiryEmployer;
                case MessageType.InquiryEmployerResponse: return PrintPointMessageType.InquiryEmployerResponse;
                case MessageType.InquiryRandomNumber: return PrintPointMessageType.InquiryRandomNumber;
                case MessageType.InquiryRandomNumberResponse: return PrintPointMessageType.InquiryRandomNumberResponse;
                case MessageType.InquirySerialNumberOfREPAndMemory: return PrintPointMessageType.InquirySerialNumberOfREPAndMemory;
                case MessageType.InquirySerialNumberOfREPAndMemoryResponse: return PrintPointMessageType.InquirySerialNumberOfREPAndMemoryResponse;
                case MessageType.StatusInquiry: return PrintPointMessageType.InquiryStatus;
                case MessageType.StatusResponse: return PrintPointMessageType.StatusResponse;
                case MessageType.Settings: return PrintPointMessageType.Settings;
                case MessageType.ParcialSettings: return PrintPointMessageType.ParcialSettings;
                case MessageType.Master: return PrintPointMessageType.IncludeMasterInList;
                case MessageType.HandlesCredential: return PrintPointMessageType.InsertOrDeleteCredentialInList;
                case MessageType.HandlesCard: return PrintPointMessageType.InsertOrDeleteEmployees;
                case MessageType.HandlesCardWithCostCenter: return PrintPointMessageType.InsertOrDeleteEmployeesWithCostNumber;
                case MessageType.InquiryMRPRegisters: return PrintPointMessageType.InquiryMRPRegisters;
                case MessageType.MRPRegistersResponse: return PrintPointMessageType.MRPRegistersResponse;
                case MessageType.ConfirmationReceiptMRPRecords: return PrintPointMessageType.ConfirmationReceiptMRPRecords;
                case MessageType.EndMRPRegisters: return PrintPointMessageType.EndMRPRegisters;
                case MessageType.FirmwareTransmissionStart: return PrintPointMessageType.FirmwareTransmissionStart;
                case MessageType.FirmwareTransmissionEnd: return PrintPointMessageType.FirmwareTransmissionEnd;
                case MessageType.SendFirmwareBlock: return PrintPointMessageType.SendFirmwareBlock;
                // EquipmentUnavailable and Processing can be encoded here but have no case in
                // MessageFactory or SpecificToGenericMessageType.
                case MessageType.EquipmentUnavailable: return PrintPointMessageType.EquipmentUnavailable;
                case MessageType.Processing: return PrintPointMessageType.Processing;
                case MessageType.Finished: return PrintPointMessageType.Finished;
                case MessageType.ExcludeFingerPrintList: return PrintPointMessageType.ExcludeFingerPrintList;
                case MessageType.ExcludeFingerPrintWithoutEmployee: return PrintPointMessageType.ExcludeFingerPrintWithoutEmployee;
                case MessageType.SendSerialNumber: return PrintPointMessageType.SendSerialNumber;
                case MessageType.InquiryImediateStatus: return PrintPointMessageType.InquiryImmediateStatus;
                case MessageType.InquiryImediateStatusResponse: return PrintPointMessageType.InquiryImediateStatusResponse;
                case MessageType.InquiryEmployeeList: return PrintPointMessageType.InquiryEmployeeList;
                case MessageType.ConfirmationReceiptEmployeeList: return PrintPointMessageType.ConfirmationReceiptEmployeeList;
                case MessageType.SendEmployeeRecords: return PrintPointMessageType.SendEmployeeRecords;
                case MessageType.EndEmployeeRecords: return PrintPointMessageType.EndEmployeeRecords;
                case MessageType.REPPlacesInMaintenance: return PrintPointMessageType.REPPlacesInMaintenance;
                case MessageType.CleanEssentialVariables: return PrintPointMessageType.CleanEssentialVariables;
                case MessageType.RebuildEmployeesTable: return PrintPointMessageType.RebuildEmployeesTable;
                case MessageType.HardwareTestCollection: return PrintPointMessageType.HardwareTestCollection;
                case MessageType.HardwareTestCollectionResponse: return PrintPointMessageType.HardwareTestCollectionResponse;
                // GetMAC is sent with the same code as InquirySerialNumberOfREPAndMemory, so the
                // two requests produce identical function bytes.
                case MessageType.GetMAC: return PrintPointMessageType.InquirySerialNumberOfREPAndMemory;
                case MessageType.GetMACResponse: return PrintPointMessageType.GetMACResponse;
                case MessageType.ExchangeSealREP: return PrintPointMessageType.ExchangeSealREP;
                case MessageType.ActivateBootLoader: return PrintPointMessageType.ActivateBootLoader;
                case MessageType.InquiryEvent: return PrintPointMessageType.InquiryEvent;
                case MessageType.ConfirmEvent: return PrintPointMessageType.ConfirmEvent;
                case MessageType.EventRegister: return PrintPointMessageType.EventRegister;
                case MessageType.InquiryMRPEventLog: return PrintPointMessageType.InquiryMRPEventLog;
                case MessageType.MRPEventLog: return PrintPointMessageType.MRPEventLog;
                case MessageType.CleanCostCenterList: return PrintPointMessageType.CleanCostCenterList;
                case MessageType.HandlesCostCenter: return PrintPointMessageType.HandlesCostCenter;
                default:
                    throw new NotImplementedException("MessageType not supported.");
            }
        }

        /// <summary>
        /// Escapes a complete unescaped frame. Every start, stop or 0x10 byte between the first and
        /// last positions becomes 0x10 followed by 0x28, 0x20 or 0x40, and the result grows by one
        /// byte per replacement. Example: a payload length of 248 puts 0xF8 in the low length byte,
        /// which goes out as 0x10 0x28.
        /// </summary>
        private byte[] InsertScapes(byte[] msg)
        {
            // Position 0 holds the start byte, written directly below, so both cursors begin after
            // it; writePos runs ahead of readPos by the number of escapes made so far.
            int readPos = 1, writePos = 1;
            byte[] packetStream = new byte[msg.Length];

            packetStream[0] = START_ID;

            // The last input byte is the stop byte; it is left out of the scan so that it is not
            // escaped, and it is written after the loop.
            for (; readPos < msg.Length - 1; readPos++)
            {
                // The stop check below compares with the StopID property, which both constructors
                // set to STOP_ID.
                if (msg[readPos] == START_ID)
                {
                    // Each escape needs one extra byte, so the buffer is rebuilt one byte longer
                    // with the writePos bytes written so far copied over, and the two-byte code
                    // goes at writePos.
                    var newPacket = new byte[packetStream.Length + 1];
                    Array.Copy(packetStream, newPacket, writePos);

                    newPacket[writePos++] = 0x10;
                    newPacket[writePos++] = 0x28;

                    packetStream = new byte[newPacket.Length];
                    Array.Copy(newPacket, packetStream, packetStream.Length);
                }
                else if (msg[readPos] == StopID)
                {
                    var newPacket = new byte[packetStream.Length + 1];
                    Array.Copy(packetStream, newPacket, writePos);

                    newPacket[writePos++] = 0x10;
                    newPacket[writePos++] = 0x20;

                    packetStream = new byte[newPacket.Length];
                    Array.Copy(newPacket, packetStream, packetStream.Length);
                }
                else if (msg[readPos] == 0x10)
                {
                    // 0x10 itself is escaped as well, otherwise a literal 0x10 followed by 0x28,
                    // 0x20 or 0x40 would read as an escape pair on the receiving side.
                    var newPacket = new byte[packetStream.Length + 1];
                    Array.Copy(packetStream, newPacket, writePos);

                    newPacket[writePos++] = 0x10;
                    newPacket[writePos++] = 0x40;

                    packetStream = new byte[newPacket.Length];
                    Array.Copy(newPacket, packetStream, packetStream.Length);
                }
                else
                {
                    // Bytes that need no escaping are copied one to one; there is room for them
                    // because the buffer started at the input length.
                    packetStream[writePos++] = msg[readPos];
                }
            }

            // writePos ends at input length − 1 + escapes, the final buffer's last index, so the
            // stop byte closes the frame. Example: an 8-byte frame whose checksum is 0x10 becomes
            // 9 bytes ending in 0x10 0x40 0xF0.
            packetStream[packetStream.Length - 1] = StopID;

            return packetStream;
        }

        /// <summary>
        /// Reverses InsertScapes: each pair 0x10 0x28, 0x10 0x20 or 0x10 0x40 becomes START_ID,
        /// STOP_ID or 0x10, and the buffer shrinks by one byte per pair. The first and last input
        /// bytes are not read; the output always starts with START_ID and ends with STOP_ID.
        /// </summary>
        private static byte[] RemoveScapes(byte[] msg)
        {
            int readPos = 1, writePos = 1;
            byte[] packetStream = new byte[msg.Length];
            packetStream[0] = START_ID;

            // The second byte of a pair is read at readPos + 1, which stays in bounds because the
            // loop stops before the last index.
            while (readPos < msg.Length - 1)
            {
                if (msg[readPos] == 0x10 && msg[readPos + 1] == 0x28)
                {
                    // A pair decodes to one byte, so the buffer is rebuilt one byte shorter,
                    // keeping the writePos bytes already decoded.
                    var newPacket = new byte[packetStream.Length - 1];
                    Array.Copy(packetStream, newPacket, writePos);

                    newPacket[writePos] = START_ID;

                    packetStream = new byte[newPacket.Length];
                    Array.Copy(newPacket, packetStream, packetStream.Length);

                    // Skips the second byte of the pair; with the increment at the end of the
                    // loop, readPos advances by two while writePos advances by one.
                    readPos++;
                }
                else if (msg[readPos] == 0x10 && msg[readPos + 1] == 0x20)
                {
                    var newPacket = new byte[packetStream.Length - 1];
                    Array.Copy(packetStream, newPacket, writePos);

                    newPacket[writePos] = STOP_ID;

                    packetStream = new byte[newPacket.Length];
                    Array.Copy(newPacket, packetStream, packetStream.Length);

                    readPos++;
                }
                else if (msg[readPos] == 0x10 && msg[readPos + 1] == 0x40)
                {
                    var newPacket = new byte[packetStream.Length - 1];
                    Array.Copy(packetStream, newPacket, writePos);

                    newPacket[writePos] = 0x10;

                    packetStream = new byte[newPacket.Length];
                    Array.Copy(newPacket, packetStream, packetStream.Length);

                    readPos++;
                }
                else
                {
                    // Any other byte is kept as it is, including a 0x10 that is not followed by
                    // one of the three codes; the byte after it is then handled on its own.
                    packetStream[writePos] = msg[readPos];
                }

                readPos++;
                writePos++;
            }

            // After n pairs writePos equals input length − 1 − n, the shrunken buffer's last
            // index, so the stop byte closes the frame.
            packetStream[packetStream.Length - 1] = STOP_ID;

            return packetStream;
        }

        /// <summary>
        /// XORs the protocol byte, function code, timestamp, both length bytes and every payload
        /// byte, which is every byte between start and checksum in the unescaped frame. XOR does
        /// not depend on order, so folding the length low byte first still matches the high-first
        /// order GetPacket writes. Example: function 0x01, timestamp 0x02 and no payload give 0xA0
        /// ^ 0x01 ^ 0x02 = 0xA3.
        /// </summary>
        protected override void UpdateCheckSum()
        {
            byte sum = 0;
            sum ^= PROTOCOL_TYPE;
            sum ^= GetFunction();
            sum ^= this.timeStamp;

            // Only the low 16 bits of the length reach the checksum, matching the two length bytes
            // GetPacket writes.
            int length = GetDataSize();
            sum ^= (byte)(length);
            sum ^= (byte)(length >> 8);

            // The sum covers unescaped values; escaping happens later in GetPacket, which also
            // escapes the checksum byte itself when it equals a start, stop or 0x10 byte.
            byte[] bytes = data.GetData();
            if (bytes != null)
            {
                foreach (byte b in bytes)
                {
                    sum ^= b;
                }
            }

            // Stored in the checkSum field; GetPacket writes the frame's checksum from the
            // CheckSum property.
            checkSum = sum;
        }

        /// <summary>
        /// Decodes one received frame. Escapes are removed first so that positions and the length
        /// field refer to real bytes; then the function byte is decoded, and the payload is cut out
        /// by the length field and passed to MessageFactory.
        /// </summary>
        public static PrintPointPacket PacketFactory(byte[] packet)
        {
            PrintPointPacket pkt = new PrintPointPacket();
            // Null and inputs under eight bytes are rejected before any byte is read.
            if (packet == null || packet.Length < PRINTPOINT_PACKET_SIZE)
            {
                throw new ArgumentException("Packet is too short.");
            }
            packet = RemoveScapes(packet);
            // Position 0 holds the start byte and position 1 the protocol byte; neither value is
            // checked here.
            int pos = 2;
            // The frame carries no address, so decoded packets always report address 0.
            pkt.watchAddress = 0;
            // Throws NotImplementedException for any code SpecificToGenericMessageType does not
            // list.
            pkt.Function = SpecificToGenericMessageType((PrintPointMessageType)packet[pos++]);
            pkt.timeStamp = packet[pos++];
            // The length is big-endian, matching GetPacket: bytes 0x01 0x02 give 258.
            int length = (packet[pos++] << 8) + packet[pos++];

            // The payload must leave room for the checksum and stop bytes that follow it.
            if (length > packet.Length - pos - 2)
            {
                // Example: a 12-byte decoded frame leaves 12 − 6 − 2 = 4 bytes for the payload, so
                // any length above 4 is rejected.
                throw new ArgumentException("Packet data length exceeds packet size.");
            }

            // With a zero length MessageFactory is not called and Data is not assigned, so reply
            // types without a message class, such as OK, parse as long as they carry no payload.
            if (length > 0)
            {
                byte[] payload = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    payload[i] = packet[pos++];
                }
                // The message class is chosen from the decoded generic type and receives only the
                // payload bytes.
                pkt.Data = MessageFactory(pkt.Function, payload);
            }

            // The received checksum is stored as it is; nothing here compares it with
            // UpdateCheckSum, and the stop byte after it is not read.
            pkt.checkSum = packet[pos++];
            return pkt;
        }

        /// <summary>
        /// Lays out the unescaped frame in a buffer sized by GetPacketSize and returns it escaped
        /// by InsertScapes, so the returned array can be longer than GetPacketSize.
        /// </summary>
        public override byte[] GetPacket()
        {
            int packetSize = 0, pos = 0;
            byte[] binaryPacket = null;

            packetSize = GetPacketSize();
            binaryPacket = new byte[packetSize];

            // Fixed header of start, protocol, function code and timestamp, in that order;
            // PacketFactory(byte[]) reads the same positions 0 to 3.
            binaryPacket[pos++] = START_ID;
            binaryPacket[pos++] = PROTOCOL_TYPE;
            binaryPacket[pos++] = GetFunction();
            binaryPacket[pos++] = timeStamp;

            int length = GetDataSize();
            // High byte first; PacketFactory(byte[]) rebuilds the value the same way.
            binaryPacket[pos++] = (byte)(length >> 8);
            binaryPacket[pos++] = (byte)length;

            // The buffer was sized from data.GetSize(), so the bytes returned here must number
            // exactly that many for the checksum and stop byte to land in the last two slots.
            byte[] bytes = data.GetData();
            if (bytes != null)
            {
                foreach (byte b in bytes)
                {
                    binaryPacket[pos++] = b;
                }
            }

            // Uses the CheckSum property; UpdateCheckSum is not called in this method.
            binaryPacket[pos++] = CheckSum;
            binaryPacket[pos] = STOP_ID;

            // Escaping comes last, after the checksum is in place, so the checksum covers the
            // unescaped bytes.
            return InsertScapes(binaryPacket);
        }
    }
}

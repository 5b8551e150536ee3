/*
 * Names each kind of message as one device-neutral code, valued 0 to 115 in declaration order with
 * no gaps or repeats. The device enums (BioPointMessageType, MicroPointMessageType,
 * MiniPointMessageType, ModemMessageType) carry the devices' own numbers, and those numbers often
 * coincide. So a raw device code cast to MessageType lands on an unrelated member: BioPoint OK,
 * 15, becomes ProgramTriggerType.
 */
namespace org.pelravio.brividex.watchComm.api {
    public enum MessageType
    {
        /// <summary>
        /// Null is 0, so an unset MessageType field or default(MessageType) reads as Null rather
        /// than as any real message.
        /// </summary>
        Null = 0,
        /// <summary>
        /// Inquiry Status
        /// </summary>
        StatusInquiry = 1,
        /// <summary>
        /// Response of an Inquiry Status
        /// </summary>
        StatusResponse = 2,
        /// <summary>
        /// Message Punch
        /// </summary>
        Punch = 3,
        /// <summary>
        /// Collect removing
        /// </summary>
        CollectRemoving = 4,
        /// <summary>
        /// Collect without removing records
        /// </summary>
        CollectWithoutRemoving = 5,
        /// <summary>
        /// Message received
        /// </summary>
        Received = 6,
        Empty = 7,
        /// <summary>
        /// BioPoint and MicroPoint give OK the same code, 15, as Empty, CollectRemoving and their
        /// received message, and Invalid shares 14 with CollectWithoutRemoving; here each has its
        /// own value.
        /// </summary>
        OK = 8,
        Invalid = 9,
        /// <summary>
        /// The BioPoint and MicroPoint enums have only SetDateAndDST (code 5), while MiniPoint has
        /// SetDateTime (5) and SetDST (30), so all three are kept.
        /// </summary>
        SetDateAndDST = 10,
        SetDateTime = 11,
        SetDST = 12,
        EnableLogDeniedAccess = 13,
        ProgramLotterySampleRate = 14,
        ProgramTriggerType = 15,
        ConfigureCard = 16,
        Activation = 17,
        CardList = 18,
        ConfigureMessage = 19,
        Master = 20,
        ClearProgramming = 21,
        Holiday = 22,
        RemoveItemCardList = 23,
        ShiftTable = 24,
        AlarmRings = 25,
        MemoryFormat = 26,
        AlternativeCode = 27,
        RemoveAlternativeCode = 28,
        JourneyWorking = 29,
        EmployeesTotalProgrammingBegin = 30,
        EmployeesTotalProgrammingEnd = 31,
        ConfirmationReceiptMRPRecords = 32,
        ConfirmationReceiptFingerPrint = 33, 
        ConfirmationReceiptBioPointFingerPrint = 34,
        CleanCredentialsList = 35,
        CleanMasterList = 36,
        CleanDisplayMessage = 37,
        RepositioningMRPRecordsPointer = 38,
        HandlesFingerPrint = 39,
        ExcludeBioPointFingerPrint  = 40,
        /// <summary>
        /// BioPoint folds this and BioPointFingerPrintResponse into one code, 56
        /// (BioPointFingerPrintResponseOrIncludeFingerPrint); here they stay apart as 41 and 52.
        /// </summary>
        IncludeBioPointFingerPrint = 41,
        HandlesFingerPrintGeneric = 42,
        HandlesCredential = 43,
        HandlesCard = 44,
        HandlesCardWithCostCenter = 45,
        SendDisplayMessage = 46,
        ChangeEmployer = 47,
        FirstActivation = 48,
        PrintPointActivation = 49,
        SendMACAddress = 50,
        FingerPrintResponse = 51,
        BioPointFingerPrintResponse = 52,
        InquiryFingerPrint = 53,
        InquiryBioPointFingerPrint = 54,
        EndFingerPrintRegisters = 55,
        InquiryEmployer = 56,
        InquiryEmployerResponse = 57,
        InquiryRandomNumber = 58,
        InquiryRandomNumberResponse = 59,
        InquirySerialNumberOfREPAndMemory = 60,
        InquirySerialNumberOfREPAndMemoryResponse = 61,
        InquiryMRPRegisters = 62,
        Settings = 63,
        ParcialSettings = 64,
        MRPRegistersResponse = 65,
        EndMRPRegisters = 66,
        FirmwareTransmissionStart = 67,
        SendFirmwareBlock = 68,
        FirmwareTransmissionEnd = 69,
        EquipmentUnavailable = 70,
        Processing = 71,
        Finished = 72,
        ExcludeFingerPrintList = 73,
        ExcludeFingerPrintWithoutEmployee = 74,
        SendSerialNumber = 75,
        InquiryImediateStatus = 76,
        InquiryImediateStatusResponse = 77,
        InquiryEmployeeList = 78,
        ConfirmationReceiptEmployeeList = 79,
        SendEmployeeRecords = 80,
        EndEmployeeRecords = 81,
        REPPlacesInMaintenance = 82,
        CleanEssentialVariables = 83,
        RebuildEmployeesTable = 84,
        HardwareTestCollection = 85,
        HardwareTestCollectionResponse = 86,
        GetMAC = 87,
        GetMACResponse = 88,
        ExchangeSealREP = 89,
        ActivateBootLoader = 90,
        InquiryEvent = 91,
        ConfirmEvent = 92,
        EventRegister = 93,
        InquiryMRPEventLog = 94,
        MRPEventLog = 95,
        InquiryGenericFingerprint = 96,
        GenericFingerPrintResponse = 97,
        SaveBufferPointer = 98,
        CleanCostCenterList = 99,
        HandlesCostCenter = 100,
        InquiryMemoryFormat = 101, 
        MemoryFormatResponse = 102, 
        ExcludeAllBlockedFingerPrints = 103,
        ProgramBiometricReaderUse = 104,
        CardEncryption = 105,
        InquiryCardFormat = 106,
        CardFormatResponse = 107,
        RestoreCollectBufferPoint = 108,
        GetOldStatus = 109,
        OldStatusResponse = 110,
        StartBackupCollect = 111,
        ProgrammPrinterTicket = 112,
        /// <summary>
        /// These three and OK mirror ModemMessageType, whose codes (64, 65, 96, 97) differ from the
        /// values 113 to 115 and 8 used here.
        /// </summary>
        InquirySoftwareIdentification = 113,
        TerminateConnection = 114,
        SoftwareIdentificationResponse = 115,
    }
}

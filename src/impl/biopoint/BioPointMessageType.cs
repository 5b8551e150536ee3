using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint {
    /// <summary>
    /// TypeMessage Class.
    /// </summary>
    public enum BioPointMessageType {
        /// <summary>
        /// Inquiry Status.
        /// </summary>
        InquiryStatus = 40,
        /// <summary>
        /// Response of an Inquiry Status.
        /// </summary>
        StatusResponse = 112,
        /// <summary>
        /// Message Punch.
        /// </summary>
        Punch = 0,
        /// <summary>
        /// Collect removing.
        /// </summary>
        CollectRemoving = 15,
        /// <summary>
        /// Collect without removing.
        /// </summary>
        CollectWithoutRemoving = 14,
        /// <summary>
        /// Message received.
        /// </summary>
        MessageReceived = 15,
        /// <summary>
        /// Empty.
        /// </summary>
        Empty = 15,
        /// <summary>
        /// Set Date and Hour.
        /// </summary>
        SetDateAndDST = 5,
        /// <summary>
        /// Ok.
        /// </summary>
        OK = 15,
        /// <summary>
        /// Invalid.
        /// </summary>
        Invalid = 14,
        /// <summary>
        /// Codes above repeat. 15 is CollectRemoving, MessageReceived, Empty and OK, and 14 is
        /// CollectWithoutRemoving and Invalid. Casting a received code back yields only one name,
        /// so the exchange in progress must decide the meaning.
        /// </summary>
        EnableLogDeniedAccess = 27,
        ProgramLotterySampleRate = 29,
        ProgramTriggerType = 7,
        ProgramBiometricReaderUse = 60,
        CardEncryption = 44,
        ConfigureCard = 41,
        Activation = 36,
        ConfigureMessage = 32,
        InquiryCardFormat = 42,
        InquiryBioPointFingerPrint = 55,
        /// <summary>
        /// Code 56 serves both as the fingerprint response and for inclusion.
        /// </summary>
        BioPointFingerPrintResponseOrIncludeFingerPrint = 56,
        ConfirmationReceiptBioPointFingerPrint = 59,
        ExcludeBioPointFingerPrint = 62,
        ExcludeFingerPrintList = 57,
        Master = 25,
        ClearProgramming = 2,
        Holiday = 4,
        CardList = 170,
        RemoveItemCardList = 1,
        ShiftTable = 8,
        AlarmRings = 9,
        MemoryFormat = 23,
        AlternativeCode = 19,
        RemoveAlternativeCode = 20,
        JourneyWorking = 33,
        SaveBufferPointer = 12,
        InquiryMemoryFormat = 24,
        MemoryFormatResponse = 113,
        CardFormatResponse = 114,
        ExcludeAllBlockedFingerPrints = 58,
        RestoreCollectBufferPoint = 13,
        GetOldStatus = 31,
        /// <summary>
        /// Shares 0 with Punch, so the two cannot both be case labels in one switch.
        /// </summary>
        OldStatusResponse = 0,
        StartBackupCollect = 21,
        ProgrammPrinterTicket = 43
    }
}

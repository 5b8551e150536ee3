using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.micropoint {
    /// <summary>
    /// TypeMessage Class.
    /// </summary>
    public enum MicroPointMessageType {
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
        /// Empty.
        /// </summary>
        Empty = 15,
        /// <summary>
        /// Received.
        /// </summary>
        Received = 15,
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
        /// 15 stands for CollectRemoving, Empty, Received and OK, and 14 for CollectWithoutRemoving
        /// and Invalid. A cast from a received byte yields only one of these names.
        /// </summary>
        EnableLogDeniedAccess = 27,
        ProgramLotterySampleRate = 29,
        ProgramTriggerType = 7,
        ConfigureCard = 41,
        Activation = 36,
        InquiryCardFormat = 42,
        CardFormatResponse = 114,
        ConfigureMessage = 32,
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
        CardEncryption = 44,
        InquiryMemoryFormat = 24,
        MemoryFormatResponse = 113,
        SaveBufferPointer = 12,
        RestoreCollectBufferPoint = 13,
        GetOldStatus = 31,
        /// <summary>
        /// Shares 0 with Punch. Every other member has the same code as its BioPointMessageType
        /// namesake.
        /// </summary>
        OldStatusResponse = 0,
        StartBackupCollect = 21,
        ProgrammPrinterTicket = 43
    }
}

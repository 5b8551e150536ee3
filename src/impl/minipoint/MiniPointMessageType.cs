using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.minipoint {
    /// <summary>
    /// TypeMessage Class.
    /// </summary>
    public enum MiniPointMessageType {
        /// <summary>
        /// Inquiry Status.
        /// </summary>
        InquiryStatus = 31,
        /// <summary>
        /// Message Punch.
        /// </summary>
        Punch = 0,
        /// <summary>
        /// Response of an Inquiry Status.
        /// </summary>
        StatusResponse = 0,
        /// <summary>
        /// 0 is shared by Punch, StatusResponse and this member, so a received 0 cannot pick a name
        /// alone.
        /// </summary>
        StatusOrPuchMessage = 0,
        /// <summary>
        /// Date/time and DST have separate codes here, 5 and 30.
        /// </summary>
        SetDateTime = 5,
        SetDST = 30,
        /// <summary>
        /// Ok.
        /// </summary>
        OK = 15,
        /// <summary>
        /// Invalid.
        /// </summary>
        Invalid = 14,
        /// <summary>
        /// Collect removing.
        /// </summary>
        CollectRemoving = 15,
        /// <summary>
        /// Collect without removing.
        /// </summary>
        CollectWithoutRemoving = 14,
        Empty = 15,
        /// <summary>
        /// This model uses 32, while BioPoint and MicroPoint use 41.
        /// </summary>
        ConfigureCard = 32
    }
}

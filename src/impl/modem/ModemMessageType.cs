using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.modem
{
    /// <summary>
    /// TypeMessage Class.
    /// </summary>
    public enum ModemMessageType
    {
        /// <summary>
        /// Inquiry Software Identification.
        /// </summary>
        InquirySoftwareIdentification = 64,
        /// <summary>
        /// Terminate Connection.
        /// </summary>
        TerminateConnection = 65,
        /// <summary>
        /// Ok.
        /// </summary>
        OK = 97,
        /// <summary>
        /// Response of an Software Identification.
        /// </summary>
        SoftwareIdentificationResponse = 96
    }
}

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Disabled is 0, so encryption stays off unless a digit count is chosen.
    /// </summary>
    public enum EGenericEncryptionType
    {
        /// <summary>
        /// Encryption disabled.
        /// </summary>
        Disabled,
        /// <summary>
        /// Encryption of eight digits.
        /// </summary>
        EightDigits,
        /// <summary>
        /// Encryption of twelve digits.
        /// </summary>
        TwelveDigits
    }
}

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// The values are not in digit-count order (TwelveDigits is 2, TenDigits is 3), so sorting the
    /// members would change the numbers.
    /// </summary>
    public enum EPrintPointEncryptionType
    {
        NoEncryption = 0,
        EightDigits,
        TwelveDigits,
        TenDigits,
        /// <summary>
        /// Same value as NoEncryption: Configuration asks for no keys when Off, and the message
        /// sends zeros for them when None.
        /// </summary>
        Off = NoEncryption,
        None = NoEncryption
    }

}

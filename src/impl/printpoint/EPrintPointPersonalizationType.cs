namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// NotUse is 0, so a zero or default value means personalization is off.
    /// </summary>
    public enum EPrintPointPersonalizationType
    {
        NotUse = 0,
        Micropoint,
        Megapoint,
        /// <summary>
        /// Same value as NotUse: with B0 the digits number and code are not needed.
        /// </summary>
        B0 = NotUse
    }
}

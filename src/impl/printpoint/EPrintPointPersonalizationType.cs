namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// NotUse is 0, so a zero or default value means personalization is off.
    /// </summary>
    public enum EPrintPointPersonalizationType
    {
        NotUse = 0,
        Micropoint,
        Megapoint
    }
}

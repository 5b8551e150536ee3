namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// Include is 0, so an unassigned action means include.
    /// </summary>
    public enum CredentialListActionType
    {
        Include,
        Exclude
    }
}

namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// Include is 0, so an unassigned action means include.
    /// </summary>
    public enum CredentialListActionType
    {
        Include,
        Exclude,
        /// <summary>
        /// Same value as Include: the fingerprint message sends its template only for Update, and
        /// WatchComm includes fingerprints with Include.
        /// </summary>
        Update = Include
    }
}

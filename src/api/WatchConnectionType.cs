namespace org.pelravio.brividex.watchComm.api {
    /// <summary>
    /// ConnectedMode is 0, so an unassigned connection type means connected.
    /// </summary>
    public enum WatchConnectionType {
        /// <summary>
        /// Connected mode with watchs
        /// </summary>
        ConnectedMode,
        /// <summary>
        /// Disconnected mode with watchs
        /// </summary>
        DisconnectedMode
    }
}

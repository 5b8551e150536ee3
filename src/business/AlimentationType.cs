namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// ACAlimentation is 0, so it is assumed when no power source is set.
    /// </summary>
    public enum AlimentationType {
        /// <summary>
        /// AC alimentation
        /// </summary>
        ACAlimentation,
        /// <summary>
        /// Battery alimentation
        /// </summary>
        BatteryAlimentation
    }
}

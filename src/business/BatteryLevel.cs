namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// Levels run from fullest to lowest, and Regular is 0, the default.
    /// </summary>
    public enum BatteryLevel {
        Regular,
        Small,
        VerySmall,
        /// <summary>
        /// Names of the levels as ImmediateStatusResponse reads them (wire 0, 1, 2): the same
        /// values as Regular, Small and VerySmall.
        /// </summary>
        FULL = Regular,
        INTERMEDIATE = Small,
        LOW = VerySmall
    }
}

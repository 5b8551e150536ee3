namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// Levels run from fullest to lowest, and Regular is 0, the default.
    /// </summary>
    public enum BatteryLevel {
        Regular,
        Small,
        VerySmall
    }
}

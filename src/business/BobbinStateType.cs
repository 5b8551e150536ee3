namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// The order does not follow the amount of paper. VeryLittlePaper (3) comes after NoPaper (2),
    /// so never compare these numerically.
    /// </summary>
    public enum BobbinStateType
    {
        OK,
        LittlePaper,
        NoPaper,
        VeryLittlePaper,
        /// <summary>
        /// Bobbin presence as ImmediateStatusResponse reads it (wire 0 out, 1 in, anything else
        /// unknown). Kept apart from the paper levels above.
        /// </summary>
        Out,
        In,
        Unknown
    }
}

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
        VeryLittlePaper
    }
}

namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// All is 0, so an unassigned value asks to clear everything.
    /// </summary>
    public enum TypeClearProgramming {
        /// <summary>
        /// All
        /// </summary>
        All,
        /// <summary>
        /// Card and Alternative Code
        /// </summary>
        CardAndAlternativeCode,
        /// <summary>
        /// Alternative Code
        /// </summary>
        AlternativeCode,
        /// <summary>
        /// Holiday
        /// </summary>
        Holiday,
        /// <summary>
        /// Turn
        /// </summary>
        Turn,
        /// <summary>
        /// Journey
        /// </summary>
        Jornadas,
        /// <summary>
        /// Message Function
        /// </summary>
        MessageFunctions,
        /// <summary>
        /// RingBell takes 7, which makes Master 8. Inserting a member before Master renumbers it.
        /// </summary>
        RingBell,
        /// <summary>
        /// Master
        /// </summary>
        Master
    }
}

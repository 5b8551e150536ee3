namespace org.pelravio.brividex.watchComm.impl.printpoint {
    /// <summary>
    /// Without is 0, so an unset hand means none specified.
    /// </summary>
    public enum EFingerPrintHand {
        /// <summary>
        /// Hand not specified.
        /// </summary>
        Without,
        /// <summary>
        /// Hand left.
        /// </summary>
        LeftHand,
        /// <summary>
        /// Hand right.
        /// </summary>
        RightHand
    }
}

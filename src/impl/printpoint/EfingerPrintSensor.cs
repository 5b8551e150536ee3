namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Four sensor kinds with implicit values 0 through 3, in declaration order.
    /// </summary>
    public enum EfingerPrintSensor
    {
        Sagem,
        Suprema,
        Fugitsu,
        Ilock
    }
}

/*
 * Internal selector for three filter modes, numbered explicitly from 0 to 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal enum EPrintPointMainMRPRecordsFilter
    {
        Pointer = 0,
        Date = 1,
        NSR = 2
    }
}

/*
 * Three pointer repositioning modes with implicit values 0, 1 and 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum RepositioningMRPRecordsPointerType
    {
        Total,
        Date,
        NSR
    }

}

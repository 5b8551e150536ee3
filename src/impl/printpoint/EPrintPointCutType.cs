/*
 * Two cut choices: Partial is set to 0 and Total follows as 1.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointCutType
    {
        Partial = 0,
        Total
    }

}

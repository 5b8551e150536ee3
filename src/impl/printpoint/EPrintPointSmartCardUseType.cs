/*
 * Three smart card modes: NotUse is 0, and the two read modes are 1 and 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointSmartCardUseType
    {
        NotUse=0,
        ReadID=1,
        ReadRegistrationID=2
    }
}

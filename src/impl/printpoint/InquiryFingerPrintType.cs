/*
 * Two inquiry scopes: All is 0 and OnlyNew is 1.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum InquiryFingerPrintType
    {
        All,
        OnlyNew
    }
}

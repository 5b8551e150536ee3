/*
 * Three 37-bit Wiegand choices: NotUse is 0, and the two named defaults are 1 and 2.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointWiegand37BitsUseType
    {
        NotUse = 0,
        DefaultH10302 = 1,
        DefaultH10304 = 2
    }
}

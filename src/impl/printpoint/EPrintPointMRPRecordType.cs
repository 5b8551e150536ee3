/*
 * Four record kinds with explicit codes 5 down to 2, listed in descending order.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum EPrintPointMRPRecordType
    {
        ChangeEmployed = 5,
        SettingRealTimeClock = 4,
        RegistrationMarkingPoint = 3,
        ChangeCompanyIdentification = 2
    }

}

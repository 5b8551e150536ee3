/*
 * Five event kinds numbered 0 to 4, counting on from the explicit 0.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public enum PrintPointEventType
    {
        ViolationSensorWithLink =0,
        ViolationSensorWithoutLink,
        LinkConnected,
        LinkDisconnected,
        ViolationSensorWithClockOff
    }
}

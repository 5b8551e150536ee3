/*
 * Labels packet parts from Start to Stop; address and length each span two members.
 */
namespace org.pelravio.brividex.watchComm.api {
    internal enum PositionPacketType {
        Start,
        AddressPartOne,
        AddressPartTwo,
        Function,
        MessageNumber,
        LenghtPartOne,
        LenghtPartTwo,
        DataMessage,
        Checksum,
        Stop
    }
}

/*
 * Micropoint protocol binding. The constructor records the channel and watch address and sets the
 * timestamp start to 0x80. Lookups search a list for the protocol-specific code of a generic
 * message type.
 */
using org.pelravio.brividex.watchComm.api;
using System.Collections;

namespace org.pelravio.brividex.watchComm.impl.micropoint
{
    internal class MicroPointProtocol: ConcreteProtocol
    {
        public MicroPointProtocol(IComm comm, int address)
        {
            TimeStampStart = 0X80;
            this.comm = comm;
            watchAddress = address;
            type =  WatchProtocolType.MicroPoint;
        }

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            return Util.FindByteIntoList(list, (byte)MicroPointPacket.GenericToSpecificMessageType(type), 2);
        }
    }
}

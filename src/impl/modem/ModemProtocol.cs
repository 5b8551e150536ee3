using System.Collections;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.modem
{
    /// <summary>
    /// Protocol for the modem link of clocks that dial in; its commands come from ConcreteProtocol.
    /// </summary>
    internal class ModemProtocol : ConcreteProtocol
    {
        public ModemProtocol(IComm comm, int address)
        {
            TimeStampStart = 0x80;
            this.comm = comm;
            watchAddress = address;
            type = WatchProtocolType.Modem;
        }

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            return Util.FindByteIntoList(list, (byte)ModemPacket.GenericToSpecificMessageType(type), 2);
        }
    }
}

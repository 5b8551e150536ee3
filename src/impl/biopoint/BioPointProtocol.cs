/*
 * Sets up the BioPoint protocol over a given comm channel and device address, and finds reply
 * messages by their BioPoint message code.
 */
using System.Collections;
using System.IO.Ports;
using System.Net.Sockets;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.printpointli;
using System.Windows.Forms;
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
    internal class BioPointProtocol : ConcreteProtocol
    {
        public BioPointProtocol(IComm comm, int address)
        {
            TimeStampStart = 128;
            Comm = comm;
            watchAddress = address;
            type = WatchProtocolType.BioPoint;
        }

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            // Converts the generic message type to its BioPoint code and passes it to
            // Util.FindByteIntoList with 3 as the third argument, returning whatever message bytes
            // that call finds.
            return Util.FindByteIntoList(list, (byte)BioPointPacket.GenericToSpecificMessageType(type), 3);
        }
    }
}

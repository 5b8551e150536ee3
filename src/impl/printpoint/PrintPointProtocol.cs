/*
 * Sets up the PrintPoint protocol. The constructor stores the link, address and protocol type and
 * starts time stamps at 0. FindSpecificMessage maps a library message type to the PrintPoint
 * function code and searches the received list for it with Util.FindByteIntoList.
 */
using System.Collections;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	internal class PrintPointProtocol : ConcreteProtocol
	{
		public PrintPointProtocol (IComm comm, int address, WatchProtocolType protocolType)
		{
			this.TimeStampStart = 0;
			this.Comm = comm;
			this.watchAddress = address; 
			this.type = protocolType; 

		}

		internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
		{
			return Util.FindByteIntoList(list, (byte) PrintPointPacket.GenericToSpecificMessageType(type), 2);
		}
	}
}

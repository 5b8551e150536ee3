using System;
using System.Collections;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.minipoint
{
    /// <summary>
    /// Protocol for MiniPoint terminals: the packet commands of ConcreteProtocol, with the date,
    /// daylight saving time and card format sent as the MiniPoint's own commands.
    /// </summary>
    internal class MiniPointProtocol : ConcreteProtocol
    {
        public MiniPointProtocol(IComm comm, int address)
        {
            TimeStampStart = 0x80;
            this.comm = comm;
            watchAddress = address;
            type = WatchProtocolType.MiniPoint;
        }

        internal override byte[] FindSpecificMessage(ArrayList list, MessageType type)
        {
            return Util.FindByteIntoList(list, (byte)MiniPointPacket.GenericToSpecificMessageType(type), 2);
        }

        /// <summary>
        /// The MiniPoint takes the date and the daylight saving time as two commands: the date is
        /// sent first, then the DST dates when both are given.
        /// </summary>
        /// <exception cref="ArgumentNullException">If the parameter date is null.</exception>
        /// <exception cref="InvalidOperationException">When the Watch has responded with Invalid Message response.</exception>
        public override void SetDateTimeAndDST(DateTime? date, DateTime? dstBegin, DateTime? dstEnd)
        {
            if (date == null)
            {
                throw new System.ArgumentNullException();
            }

            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDateTime, watchAddress);
            ((MiniPointSetDateMessage)packetToSend.Data).Date = (DateTime)date;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }

            if (dstBegin != null && dstEnd != null)
            {
                packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.SetDST, watchAddress);
                ((MiniPointSetDSTMessage)packetToSend.Data).DSTBegin = (DateTime)dstBegin;
                ((MiniPointSetDSTMessage)packetToSend.Data).DSTEnd = (DateTime)dstEnd;
                packetReceived = SendReceiveData(packetToSend, responseList, false);
                if (packetReceived.Function != MessageType.OK)
                {
                    throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
                }
            }
        }

        /// <summary>
        /// Configures card format.
        /// </summary>
        /// <param name="idLength">Length of ID, 4 to 16.</param>
        /// <param name="hasChecking">Defines if the format expect validation digit.</param>
        /// <exception cref="InvalidOperationException">When the Watch has responded with Invalid Message response.</exception>
        public override void ConfigureCard(uint idLength, bool hasChecking)
        {
            ArrayList responseList = new ArrayList(2);
            responseList.Add(MessageType.OK);
            responseList.Add(MessageType.Invalid);

            AbstractPacket packetToSend = ConcreteFactory.GetInstance().CreatePacket(Type, MessageType.ConfigureCard, watchAddress);
            MiniPointConfigureCardMessage msg = (MiniPointConfigureCardMessage)packetToSend.Data;
            msg.IDLength = idLength;
            msg.HasChecking = hasChecking;
            AbstractPacket packetReceived = SendReceiveData(packetToSend, responseList, false);
            if (packetReceived.Function != MessageType.OK)
            {
                throw new InvalidOperationException("Watch has returned an Invalid Message response for this attempt");
            }
        }
    }
}

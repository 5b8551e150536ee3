/*
 * Maps a watch model to its protocol object and to the packet classes that build its requests and
 * parse its replies, with one switch per kind of object. A single instance is built by the static
 * initializer and shared through GetInstance. It holds no state, so calls don't depend on each
 * other or on their order. Models without a case throw NotImplementedException.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.biopoint;
using org.pelravio.brividex.watchComm.impl.face;
using org.pelravio.brividex.watchComm.impl.micropoint;
using org.pelravio.brividex.watchComm.impl.minipoint;
using org.pelravio.brividex.watchComm.impl.modem;
using org.pelravio.brividex.watchComm.impl.printpoint;
using org.pelravio.brividex.watchComm.impl.printpointli;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Creates the protocol of each watch model and the packets of its requests and replies.
    /// </summary>
    public class ConcreteFactory
    {
        /// <summary>
        /// The private constructor below keeps other code from creating more instances.
        /// </summary>
        private static readonly ConcreteFactory instance = new ConcreteFactory();

        private ConcreteFactory()
        {
        }

        public static ConcreteFactory GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Each protocol gets the link and the watch address.
        /// </summary>
        public AbstractProtocol CreateProtocol(WatchProtocolType protocolType, IComm comm, int watchAddress)
        {
            switch (protocolType)
            {
                case WatchProtocolType.BioPoint:
                    return new BioPointProtocol(comm, watchAddress);
                case WatchProtocolType.MicroPoint:
                    return new MicroPointProtocol(comm, watchAddress);
                case WatchProtocolType.MiniPoint:
                    return new MiniPointProtocol(comm, watchAddress);
                case WatchProtocolType.BioLite:
                    return new BioLiteProtocol(comm, watchAddress);
                case WatchProtocolType.PrintPoint:
                case WatchProtocolType.MiniPrint:
                    // PrintPoint and MiniPrint share one protocol class, which is told through
                    // protocolType which of the two it serves.
                    return new PrintPointProtocol(comm, watchAddress, protocolType);
                case WatchProtocolType.PrintPointLi:
                    return new PrintPointLiProtocol(comm, watchAddress);
                case WatchProtocolType.Face:
                    return new FaceProtocol(comm, watchAddress);
                case WatchProtocolType.Modem:
                    return new ModemProtocol(comm, watchAddress);
                default:
                    throw new NotImplementedException("Protocol type not implemented.");
            }
        }

        /// <summary>
        /// Builds a request of the model; the caller fills its message. BioLite protocols run as
        /// BioPoint (see BioLiteProtocol), so BioLite gets the BioPoint packet.
        /// </summary>
        public AbstractPacket CreatePacket(WatchProtocolType protocolType, MessageType type, int watchAddress)
        {
            switch (protocolType)
            {
                case WatchProtocolType.BioPoint:
                case WatchProtocolType.BioLite:
                    // BioPoint takes the address as an int. The other models take it cast to byte,
                    // which in an unchecked context keeps only the low eight bits, so 300 becomes
                    // 44.
                    return BioPointPacket.PacketFactory(type, watchAddress);
                case WatchProtocolType.MicroPoint:
                    return MicroPointPacket.PacketFactory(type, (byte)watchAddress);
                case WatchProtocolType.MiniPoint:
                    return MiniPointPacket.PacketFactory(type, (byte)watchAddress);
                case WatchProtocolType.PrintPoint:
                    return PrintPointPacket.PacketFactory(type, (byte)watchAddress);
                case WatchProtocolType.MiniPrint:
                    return MiniPrintPacket.PacketFactory(type, (byte)watchAddress);
                case WatchProtocolType.Modem:
                    return ModemPacket.PacketFactory(type, (byte)watchAddress);
                // PrintPointLi and Face have protocols in CreateProtocol but no packet case, so
                // they end up here.
                default:
                    throw new NotImplementedException("Protocol type not implemented.");
            }
        }

        /// <summary>
        /// Parses a frame received from a watch of the model, still escaped, as it was cut from
        /// the link.
        /// </summary>
        public AbstractPacket CreatePacket(WatchProtocolType protocolType, byte[] packet)
        {
            // Uses the same model-to-class mapping as the request overload, so a reply is parsed
            // by the same packet class that builds that model's requests.
            switch (protocolType)
            {
                case WatchProtocolType.BioPoint:
                case WatchProtocolType.BioLite:
                    return BioPointPacket.PacketFactory(packet);
                case WatchProtocolType.MicroPoint:
                    return MicroPointPacket.PacketFactory(packet);
                case WatchProtocolType.MiniPoint:
                    return MiniPointPacket.PacketFactory(packet);
                case WatchProtocolType.PrintPoint:
                    return PrintPointPacket.PacketFactory(packet);
                case WatchProtocolType.MiniPrint:
                    return MiniPrintPacket.PacketFactory(packet);
                case WatchProtocolType.Modem:
                    return ModemPacket.PacketFactory(packet);
                default:
                    throw new NotImplementedException("Protocol type not implemented.");
            }
        }
    }
}

/*
 * Wraps the raw payload of a received MRP event log reply, which PrintPointPacket.MessageFactory
 * creates for MessageType.MRPEventLog; the bytes are kept as received and only exposed, or shown
 * as dash-separated hex by ToString.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [System.Runtime.InteropServices.Guid("D0608FD7-01F5-4C94-9797-3F93ADC0F002")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class PrintPointMRPEventLog : AbstractMessage
    {
        byte[] _return;
        public byte[] Return { get { return _return; } }

        internal PrintPointMRPEventLog(byte[] data)
        {
            _return = data;
        }

        public override string ToString()
        {
            string str = "Print Point MRP Event Log";
            str += "\nReturn: " + (_return == null ? "null" : BitConverter.ToString(_return));
            return str;
        }

        /// <summary>
        /// The message is receive-only: GetPacket and UpdateCheckSum both call GetData, so an
        /// outgoing packet built around this message throws.
        /// </summary>
        public override byte[] GetData()
        {
            throw new NotSupportedException();
        }
    }
}

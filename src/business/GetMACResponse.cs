/*
 * Turns a device reply into a printable hardware address string. The internal constructor is the
 * only place the value is filled, and it is then read through MACAddress and ToString.
 */
using System;
using org.pelravio.brividex.watchComm.impl;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{	
    [Guid("4AA24F2A-7C09-4412-8794-EF901A0B3EA6")]
    [ClassInterface(ClassInterfaceType.AutoDual)]    
    public class GetMACResponse : org.pelravio.brividex.watchComm.api.AbstractMessage
	{
        private String _macAddress;
        public String MACAddress
        {
            get { return _macAddress; }
        }

        /// <summary>
        /// Reads exactly the first six bytes and ignores any extra ones. A null array throws
        /// NullReferenceException, and fewer than six bytes throws IndexOutOfRangeException partway
        /// through.
        /// </summary>
        internal GetMACResponse(byte[] data)
        {
            int pointer = 0;
            // Each byte becomes uppercase hex padded to two characters, so 0x0A gives "0A" and
            // 0xFF gives "FF". The six pairs are joined by single spaces, with no space after the
            // last one.
            _macAddress = data[pointer++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress +=data[pointer++].ToString("X").PadLeft(2, char.Parse("0"))+ " ";
            _macAddress += data[pointer++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[pointer++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[pointer++].ToString("X").PadLeft(2, char.Parse("0")) + " ";
            _macAddress += data[pointer++].ToString("X").PadLeft(2, char.Parse("0"));
        }

        /// <summary>
        /// Método herdado da classe abstrata obrigatório
        /// mas não aplicável neste contexto.
        /// </summary>
        /// <returns></returns>
        public override byte[] GetData()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Método herdado da classe abstrata obrigatório
        /// mas não aplicável neste contexto.
        /// </summary>
        /// <returns></returns>
        public override int GetSize()
        {
            throw new NotImplementedException();
        }

        public override string ToString()
        {
            string info = "Get MAC Response";

            info += "\nMAC Address: " + _macAddress;
            return info;
        }
    }
}

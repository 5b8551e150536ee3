using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Mensagem de batida
    /// </summary>
    public class ConcretePunchMessage : AbstractPunchMessage
    {
        /// <summary>
        /// Tamanho da batida
        /// </summary>
        public const UInt32 GENERIC_PUNCH_MESSAGE_SIZE = 14;     

        public ConcretePunchMessage()
            : base()
        {

        }

        public ConcretePunchMessage(byte[] data)
        {
            if ((data == null) || (data.Length != GENERIC_PUNCH_MESSAGE_SIZE))
                throw new InvalidOperationException("Invalid or null message");

            byte[] dataAux = new byte[8];

            Array.Copy(data, dataAux, 8);
            Array.Reverse(dataAux);            //dá um reserve na Array

            ID = Util.BCDtoInt64(dataAux);

            byte[] dataAux2 = { 0x00 };
            byte[] dataAux3 = { 0x00 };
            byte[] dataAux4 = { 0x00 };
            byte[] dataAux5 = { 0x00 };
            byte[] dataAux6 = { 0x00 };

            dataAux2[0] = data[10];
            dataAux3[0] = data[9];
            dataAux4[0] = data[8];
            dataAux5[0] = data[11];
            dataAux6[0] = data[12];

             Date = new DateTime( (Int32)Util.BCDtoInt32(dataAux2)+2000,(Int32)Util.BCDtoInt32(dataAux3),
                 (Int32)Util.BCDtoInt32(dataAux4),(Int32)Util.BCDtoInt32(dataAux5),(Int32)Util.BCDtoInt32(dataAux6),0);

             byte[] dataAux7 = { 0x00 };
             dataAux7[0] = data[13];
             WatchEvent = (byte)Util.BCDtoInt32(dataAux7);
        }

        /// <summary>
        /// Não existe mensage de batida enviada pelo PC, metodo somente obrigatorio!
        /// </summary>
        /// <returns></returns>
        public override byte[] GetData()
        {            
             return null;
        }
    }
}

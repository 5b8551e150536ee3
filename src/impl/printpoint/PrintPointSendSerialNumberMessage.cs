/*
 * Builds the 15-byte body of a SendSerialNumber message from three numeric fields. Each field is
 * padded to a fixed digit count, converted by Util.Int64ToBCD and copied in reverse byte order.
 * The base constructor fixes the message type, and GetData reads the properties each time it runs,
 * so they must be set before it is called.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    public class PrintPointSendSerialNumberMessage : AbstractMessage
    {

        /// <summary>
        /// Tamanho da mensagem.
        ///
        /// 6 bytes para o numero serial da placa 
        /// 3 bytes para o número serial da MRP 
        /// 4 bytes para a chave do fechameto da MRP
        /// </summary>
        public const int MESSAGE_SIZE = 15;

        private long _plateSerialNumber;
        private long _mrpSerialNumber;
        private long _mrpSealNumber;
        /// <summary>
        /// Número serial da Placa
        /// </summary>
        public long PlateSerialNumber
        {
            get { return _plateSerialNumber; }
            set { _plateSerialNumber = value; }
        }

        /// <summary>
        /// Numero serial da MRP.
        /// </summary>
        public long MRPSerialNumber
        {
            get { return _mrpSerialNumber; }
            set { _mrpSerialNumber = value; }
        }

        /// <summary>
        /// Chave do fechamento da MRP
        /// </summary>
        public long MRPSealNumber
        {
            get { return _mrpSealNumber; }
            set { _mrpSealNumber = value; }
        }

        
        public PrintPointSendSerialNumberMessage()
            : base(MessageType.SendSerialNumber)
	    {
		
	    }

        public override byte[] GetData()
        {

            byte[] data = new byte[GetSize()];
            byte[] convert;
            // The non-zero "90" prefix keeps the left-padding zeros from vanishing when the string
            // is parsed as a long.
            string prefix = "90";  
            int cont = 0;

            // The plate serial is padded to 11 digits, so 12345 becomes "9000000012345". The first
            // six entries of the converted array are then written from index 5 down to 0.
            convert = Util.Int64ToBCD(long.Parse(prefix + _plateSerialNumber.ToString().PadLeft(11, char.Parse(@"0"))));
             data[cont++] = convert[5];
             data[cont++] = convert[4];
             data[cont++] = convert[3];
             data[cont++] = convert[2];
             data[cont++] = convert[1];
             data[cont++] = convert[0];
				
             convert = Util.Int64ToBCD(long.Parse(prefix + _mrpSerialNumber.ToString().PadLeft(6, char.Parse(@"0"))));
             data[cont++] = convert[2];
             data[cont++] = convert[1];
             data[cont++] = convert[0];
			
             // A negative value puts a minus sign after the prefix, and long.Parse then throws
             // FormatException.
             convert = Util.Int64ToBCD(long.Parse(prefix + _mrpSealNumber.ToString().PadLeft(8, char.Parse(@"0"))));
             data[cont++] = convert[3];
             data[cont++] = convert[2];
             data[cont++] = convert[1];
                data[cont++] = convert[0];
                
            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }
    }
}

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    using System;
    using org.pelravio.brividex.watchComm.api;

    /// <summary>
    /// Classe "IFMensagemDadosFirmwarePrintPoint".
    /// 
    /// Responsavel por trasportar os dados da mensagem
    /// </summary>
    /// <version>1.0, 17/05/2010</version>
    internal class PrintPointFirmwareTransmissionStartMessage : AbstractMessage
    {
        #region Atributos

        /// <summary>
        /// 12-Tamanho da mensagem
        /// </summary>
        public const int MESSAGE_SIZE = 12; // 4+4+2+2

        /// <summary>
        /// Versao do arquivo que deve ser enviado
        /// </summary>
        private Int64 _firmwareVersion = new Int64();
        /// <summary>
        /// Tamanho do arquivo que deve ser enviado
        /// </summary>
        private Int64 _fileSize = new Int64();
        /// <summary>
        /// Quantidade de Blocos que o arquivo sera dividido
        /// </summary>
        private Int32 _blocksQuantity;
        /// <summary>
        /// Tamanho de cada bloco a ser dividido o arquivo
        /// </summary>
        private Int16 _blockSize;
        #endregion

        #region Propriedades
        /// <summary>
        /// Propriedade referente ao campo <code>versao do arquivo</code> do registro
        /// 
        /// Obs: este campo deve estar no formato BCD
        /// </summary>
        public Int64 FirmwareVersion
        {
            get { return _firmwareVersion; }
            set { _firmwareVersion = value; }
        }
        /// <summary>
        /// Propriedade referente ao campo <code>tamanho do arquivo</code> do registro 
        /// 
        /// Obs: este campo deve estar no formato BCD
        /// </summary>
        public Int64 FileSize
        {
            get { return _fileSize; }
            set { _fileSize = value; }
        }
        /// <summary>
        /// Propriedade referente ao campo <code>quantidade de blocos</code> do registro
        /// 
        /// Obs: este campo deve estar no formato BCD
        /// </summary>
        public Int32 BlocksQuantity
        {
            get { return _blocksQuantity; }
            set { _blocksQuantity = value; }
        }
        /// <summary>
        /// Propriedade referente ao campo <code>tamanho do bloco</code> do registro
        /// 
        /// Obs: este campo deve estar no formato BCD
        /// </summary>
        public Int16 BlockSize
        {
            get { return _blockSize; }
            set { _blockSize = value; }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Metodo construtor da Classe
        /// </summary>
        internal PrintPointFirmwareTransmissionStartMessage()
        {
        }

        /// <summary>
        /// Concatena os valores de todos os campos válidos
        /// e retorna o registro 
        /// </summary>
        /// <returns>Registro concatenado</returns>
        public override byte[] GetData()
        {
            //Variavel que ira concatenar os campos
            int position = 0;
            // The buffer is exactly twelve bytes: 4 + 4 + 2 + 2, written in this order with no
            // separators.
            byte[] data = new byte[this.GetSize()];
            byte[] field = new byte[5];
            // The "99" prefix keeps leading zero digits in the number, so the BCD conversion gives
            // a fixed width that the byte picks below rely on.
            string prefix = "99";

            //Concatenando a propriedade FirmwareVersion
            field = new byte[5];
            // Ten decimal digits pack into five BCD bytes. Only field[3] down to field[0] are
            // copied, so the "99" byte is dropped and eight digits are sent. Example: version 1234
            // becomes 9900001234, and bytes 00 00 12 34 are written.
            field = Util.Int64ToBCD(Int64.Parse(prefix + FirmwareVersion.ToString().PadLeft(8, char.Parse("0"))));
            // The bytes are copied from the highest index down, which suggests Int64ToBCD returns
            // the least significant pair at index 0. The copy reverses that into the order the
            // terminal reads.
            data[position++] = field[3];
            data[position++] = field[2];
            data[position++] = field[1];
            data[position++] = field[0];

            //Concatenando a propriedade FileSize
            field = new byte[5];
            // A size with more than eight digits shifts its high digits into the dropped byte, so
            // the value sent is the size modulo 100000000.
            field = Util.Int64ToBCD(Int64.Parse(prefix + FileSize.ToString().PadLeft(8, char.Parse("0"))));
            data[position++] = field[3];
            data[position++] = field[2];
            data[position++] = field[1];
            data[position++] = field[0];

            //Concatenando a propriedade BlocksQuantity
            field = new byte[3];
            // Eight digits give four BCD bytes, and only the low two are sent. The block count
            // must therefore fit in four decimal digits, since a six-digit pad leaves two digits
            // in the dropped byte.
            field = Util.Int64ToBCD(Int64.Parse(prefix + BlocksQuantity.ToString().PadLeft(6, char.Parse("0"))));
            data[position++] = field[1];
            data[position++] = field[0];

            //Concatenando a propriedade BlockSize
            field = new byte[3];
            // BlockSize above 9999 loses its high digits, just as BlocksQuantity does. Example:
            // 512 is sent as 05 12.
            field = Util.Int64ToBCD(Int64.Parse(prefix + BlockSize.ToString().PadLeft(6, char.Parse("0"))));
            data[position++] = field[1];
            data[position++] = field[0];

            return data;
        }

        /// <summary>
        /// Retorna o tamanho do registro
        /// </summary>
        /// <returns>12</returns>
        public override int GetSize()
        {
            return PrintPointFirmwareTransmissionStartMessage.MESSAGE_SIZE;
        }
        #endregion
    }
}

/*
 * Builds the payload of one firmware block. It is a four-byte header carrying the block number and
 * the block length, followed by the raw block bytes. Block must be set before GetSize or GetData
 * is called, because both read its length.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointSendFirmwareBlockMessage : AbstractMessage
    {
        #region Atributos de Classe

        public const int FIXED_PART_MESSAGE_SIZE = 4;

        private int _blockNumber;
        private byte[] _block;

        #endregion

        #region Propriedades - DataFields

        public int BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        public byte[] Block
        {
            get { return _block; }
            set { _block = value; }
        }

        #endregion

        #region Metodos de Instancia

        internal PrintPointSendFirmwareBlockMessage()
            : base()
        {

        }

        public override byte[] GetData()
        {
            int counter = 0;
            byte[] data = new byte[GetSize()];
            byte[] auxBytes;

            string prefix = "99";
            auxBytes = new byte[3];
            // The block number is padded to six digits behind a "99" prefix, so the parsed value
            // always has eight digits. For example, block 5 becomes 99000005. Only BCD bytes 1 and
            // 0 are copied, in that order.
            auxBytes = Util.Int64ToBCD(long.Parse(prefix + _blockNumber.ToString().PadLeft(6, char.Parse("0")))); 
            data[counter++] = auxBytes[1];
            data[counter++] = auxBytes[0];

            auxBytes = new byte[3];
            // The length uses an eight-digit field behind "99". For example, 256 becomes
            // 9900000256. Again only bytes 1 and 0 of the conversion are sent.
            auxBytes = Util.Int64ToBCD(long.Parse(prefix + _block.Length.ToString().PadLeft(8, char.Parse("0"))));
            data[counter++] = auxBytes[1];
            data[counter++] = auxBytes[0];

            // The block bytes are copied as they are after the four header bytes. This fills the
            // rest of the array sized by GetSize.
            for (int i = 0; i < _block.Length; i++)
                data[counter++] = _block[i];

            return data;
        }

        public override int GetSize()
        {
            return FIXED_PART_MESSAGE_SIZE + _block.Length;
        }

        #endregion

    }
}

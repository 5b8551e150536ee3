using System;
using System.Text;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Employer record: sent by ChangeEmployer and parsed from the InquiryEmployer reply. Fields
    /// as in the MRP record of type 2: employer type (1 byte BCD), CPF/CNPJ (14 digits, 7 bytes
    /// BCD), CEI (12 digits, 6 bytes BCD), name (150 bytes) and address (100 bytes) in the
    /// default code page, space padded. Like the other messages of this family, the request
    /// writes numbers most significant byte first and the reply is read in the byte order the
    /// MRP records use.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("AA927811-893C-4395-A04A-BA7890564139")]
    public class PrintPointEmployerMessage : AbstractMessage
    {
        #region Atributos de Classe

        private const int CPF_CNPJ_SIZE = 7;
        private const int CEI_SIZE = 6;
        private const int NAME_SIZE = 150;
        private const int ADDRESS_SIZE = 100;
        private const int MESSAGE_SIZE = 1 + CPF_CNPJ_SIZE + CEI_SIZE + NAME_SIZE + ADDRESS_SIZE;

        private EmployeerType _employerType;
        private string _cpf_cnpj;
        private string _cei;
        private string _name;
        private string _address;

        #endregion

        #region Propriedades

        public EmployeerType EmployerType
        {
            get { return _employerType; }
            set { _employerType = value; }
        }

        public string CPF_CNPJ
        {
            get { return _cpf_cnpj; }
            set { _cpf_cnpj = value; }
        }

        public string CEI
        {
            get { return _cei; }
            set { _cei = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        #endregion

        #region Metodos de Instancia

        /// <summary>
        /// Request filled by ChangeEmployer.
        /// </summary>
        public PrintPointEmployerMessage() : base(MessageType.ChangeEmployer)
        {
        }

        /// <summary>
        /// Parses the InquiryEmployer reply, starting at byte 0.
        /// </summary>
        internal PrintPointEmployerMessage(byte[] data) : base(MessageType.InquiryEmployerResponse)
        {
            byte[] dataBuffer;
            int index = 0;

            _employerType = (EmployeerType)Util.BCDtoInt32(new byte[1] { data[index++] });

            dataBuffer = new byte[CPF_CNPJ_SIZE];
            for (int i = CPF_CNPJ_SIZE - 1; i >= 0; i--)
            {
                dataBuffer[i] = data[index++];
            }
            _cpf_cnpj = Util.BCDtoInt64(dataBuffer).ToString();

            dataBuffer = new byte[CEI_SIZE];
            for (int i = CEI_SIZE - 1; i >= 0; i--)
            {
                dataBuffer[i] = data[index++];
            }
            _cei = Util.BCDtoInt64(dataBuffer).ToString().PadLeft(12, Char.Parse("0"));

            // Name and address keep their padding, as the MRP records do.
            _name = "";
            for (int i = 0; i < NAME_SIZE; i++)
            {
                _name += Encoding.Default.GetChars(new byte[1] { data[index++] })[0];
            }
            _address = "";
            for (int i = 0; i < ADDRESS_SIZE; i++)
            {
                _address += Encoding.Default.GetChars(new byte[1] { data[index++] })[0];
            }
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];
            byte[] auxBytes;
            string prefix = "99";
            string text;
            int index = 0;

            data[index++] = Util.Int64ToBCD((int)_employerType)[0];

            // The "99" prefix keeps the leading zeros; its byte (the last of the least
            // significant first array) is not sent.
            auxBytes = Util.Int64ToBCD(long.Parse(prefix + _cpf_cnpj.PadLeft(14, char.Parse("0")).Substring(0, 14)));
            for (int i = CPF_CNPJ_SIZE - 1; i >= 0; i--)
            {
                data[index++] = auxBytes[i];
            }

            auxBytes = Util.Int64ToBCD(long.Parse(prefix + _cei.PadLeft(12, char.Parse("0")).Substring(0, 12)));
            for (int i = CEI_SIZE - 1; i >= 0; i--)
            {
                data[index++] = auxBytes[i];
            }

            text = _name.PadRight(NAME_SIZE, ' ').Substring(0, NAME_SIZE);
            for (int i = 0; i < NAME_SIZE; i++)
            {
                data[index++] = Encoding.Default.GetBytes(text.Substring(i, 1))[0];
            }

            text = _address.PadRight(ADDRESS_SIZE, ' ').Substring(0, ADDRESS_SIZE);
            for (int i = 0; i < ADDRESS_SIZE; i++)
            {
                data[index++] = Encoding.Default.GetBytes(text.Substring(i, 1))[0];
            }

            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        #endregion
    }
}

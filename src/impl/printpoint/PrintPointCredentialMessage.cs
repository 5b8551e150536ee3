using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Builds one block of a credential list: a 6-byte header followed by as many credentials as
    /// fit into 256 bytes.
    /// </summary>
    class PrintPointCredentialMessage : AbstractMessage
    {
        /// <summary>
        /// Espaco de area fixa para os bytes padroes de qualquer dado e da numeracao do bloco,numero de credenciais, versão. (icoluindo, numero de credenciais, etc, exceto a zona de dados).
        /// </summary>
        private const int MESSAGE_SIZE_OF_FIXED_AREA = 6;

        /// <summary>
        /// Lista de ação para a lista de credenciais.
        /// </summary>
        private CredentialListActionType _actionTypeList;

        /// <summary>
        /// Tamanho da credencial. 
        /// </summary>
        private short _credentialSize;

        /// <summary>
        /// Usa versão? true = usa.
        /// </summary>
        private bool _usesVersion;

        /// <summary>
        /// Número do bloco.
        /// </summary>
        private byte _blockNumber;

        /// <summary>
        /// vetor de credenciais.
        /// </summary>
        private Credential[] _credentialVector;

        /// <summary>
        /// Ação que a lista de credenciais realiza.
        /// </summary>
        public CredentialListActionType ActionTypeList
        {
            get { return _actionTypeList; }
            set { _actionTypeList = value; }
        }

        /// <summary>
        /// Tamanho da credencial.
        /// </summary>
        public short CredentialSize
        {
            get { return _credentialSize; }
            set
            {
                // The size is counted in digits; 20 is the most that the two-part BCD packing
                // below handles.
                if (value < 0 || value > 20)
                    throw new ArgumentException("The size of the credential must be informed of 0 to 20.");

                _credentialSize = value;
            }
        }

        /// <summary>
        /// Informa se utiliza o campo da versão.
        /// </summary>
        public bool UsesVersion
        {
            get { return _usesVersion; }
            set { _usesVersion = value; }
        }

        /// <summary>
        /// Número do bloco.
        /// </summary>
        public byte BlockNumber
        {
            get { return _blockNumber; }
            set { _blockNumber = value; }
        }

        /// <summary>
        /// Pega o vetor de credenciais.
        /// </summary>
        public Credential[] CredentialVector
        {
            get { return _credentialVector; }
            set { _credentialVector = value; }
        }

        /// <summary>
        /// Contrutor.
        /// </summary>
        public PrintPointCredentialMessage()
        {
        }

        /// <summary>
        /// Método que retorna o pacote de todas as informações da mensagem.
        /// </summary>
        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];
            int index = 0;

            data[index++] = _blockNumber;
            // Sends the count for this block only, which may be fewer than the whole vector when
            // it does not fit into 256 bytes.
            data[index++] = Util.Int64ToBCD(long.Parse(this.GetCredentialsNumberInThisMessage().ToString()))[0];
            data[index++] = Util.Int64ToBCD((int)_actionTypeList)[0];
            data[index++] = Util.Int64ToBCD(long.Parse(_credentialSize.ToString()))[0];
            data[index++] = Util.SwitchBits(false, false, false, false, false, false, false, false);
            data[index++] = Util.SwitchBits(false, false, false, false, _usesVersion, false, false, false);

            // Rounds an odd digit count up to even so that each credential fills whole BCD bytes,
            // so 13 becomes 14. This also changes the stored CredentialSize.
            _credentialSize = Convert.ToInt16(_credentialSize + ((_credentialSize % 2 == 0) ? 0 : 1));

            for (int i = 0; i < GetCredentialsNumberInThisMessage(); i++)
            {
                // The "99" prefix keeps leading zeros when the text is parsed as a number; the
                // prefix byte is then skipped by starting each copy at index 1.
                string prefix = "99";
                byte[] convert;
                Credential credential = _credentialVector[i];
                // Each card code is padded or cut to exactly the credential size, and this
                // overwrites the code in the caller's Credential object.
                credential.CardCode = credential.CardCode.PadLeft(_credentialSize, char.Parse(@"0")).Substring(0, _credentialSize);

                // Over 16 digits the code is too long for one Int64, so it is split into the first
                // 10 digits and the rest.
                if(_credentialSize > 16)
                {
                    convert = new byte[6];
                    convert = Util.Int64ToBCD(long.Parse(prefix + credential.CardCode.Substring(0, 10)));
                    System.Array.Reverse(convert);
                    for (int j = 1; j < 6; j++)
                    {
                        data[index++] = convert[j];
                    }

                    convert = new byte[(_credentialSize / 2) - 4];
                    convert = Util.Int64ToBCD(long.Parse(prefix + credential.CardCode.Substring(10)));
                    System.Array.Reverse(convert);
                    for (int k = 1; k < (_credentialSize / 2) - 4; k++)
                    {
                        data[index++] = convert[k];
                    }
                }
                else
                {
                    convert = new byte[(_credentialSize / 2) + 1];
                    convert = Util.Int64ToBCD(long.Parse(prefix + credential.CardCode));
                    System.Array.Reverse(convert);
                    for (int j = 1; j < (_credentialSize / 2) + 1; j++)
                    {
                        data[index++] = convert[j];
                    }
                }

                convert = new byte[7];
                // The PIS is written as 6 BCD bytes after the card code.
                convert = Util.Int64ToBCD(long.Parse(prefix + credential.Pis));
                System.Array.Reverse(convert);
                for (int j = 1; j < 7; j++)
                {
                    data[index++] = convert[j];
                }

                if (_usesVersion)
                    data[index++] = credential.Version;

                
            }

            return data;
        }

        /// <summary>
        /// Método que retorna o tamanho total do pacote.
        /// </summary>
        public override int GetSize()
        {
            // The size depends on the current credential size. GetData rounds an odd size up to
            // even, and the data area already counts the rounded size.
            return MESSAGE_SIZE_OF_FIXED_AREA + this.GetCredentialsNumberInThisMessage() * GetDataAreaSize();
        }

        /// <summary>
        /// Retorna o tamanho da area de dados de uma credencial.
        /// </summary>
        private int GetDataAreaSize()
        {
            // One credential takes half its digit count in bytes, rounded up, plus 6 bytes of PIS
            // and an optional version byte. For 14 digits with a version that is 7 + 6 + 1 = 14
            // bytes.
            return Convert.ToInt32((this._credentialSize + 1) / 2) + 6 + (this._usesVersion ? 1 : 0);
        }

        /// <summary>
        /// Retorna o numero de credenciais que a mensagem atual possui.
        /// </summary>
        public int GetCredentialsNumberInThisMessage()
        {
            // The data area is limited to 256 bytes. With 14 bytes per credential, at most 18 fit,
            // so a longer vector must be sent in several blocks.
            if ((_credentialVector.Length * GetDataAreaSize()) <= 256)
                return _credentialVector.Length;

            if ((256 / GetDataAreaSize()) > _credentialVector.Length)
                return _credentialVector.Length;

            return (256 / GetDataAreaSize());
        }
    }
}

using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Includes or excludes one cost center: the action in BCD, the ID as six BCD digits (most
    /// significant byte first, as employees carry it) and a 20-character description in the
    /// default code page, space padded.
    /// </summary>
    internal class PrintPointCostCenterMessage : AbstractMessage
    {
        #region Atributos de Classe

        private const int ID_SIZE = 3;
        private const int DESCRIPTION_SIZE = 20;
        private const int MESSAGE_SIZE = 1 + ID_SIZE + DESCRIPTION_SIZE;

        private CredentialListActionType _actionTypeList;
        private int _costCenterID;
        private string _costCenterDescription;

        #endregion

        #region Propriedades

        public CredentialListActionType ActionTypeList
        {
            get { return _actionTypeList; }
            set { _actionTypeList = value; }
        }

        public int CostCenterID
        {
            get { return _costCenterID; }
            set { _costCenterID = value; }
        }

        public string CostCenterDescription
        {
            get { return _costCenterDescription; }
            set { _costCenterDescription = value; }
        }

        #endregion

        #region Metodos de Instancia

        public PrintPointCostCenterMessage() : base(MessageType.HandlesCostCenter)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];
            byte[] auxBytes;
            string text;
            int index = 0;

            data[index++] = Util.Int64ToBCD((int)_actionTypeList)[0];

            // Zero-padded to six digits behind the "99" prefix, whose byte is not sent.
            auxBytes = Util.Int64ToBCD(long.Parse("99" + _costCenterID.ToString().PadLeft(6, char.Parse("0"))));
            data[index++] = auxBytes[2];
            data[index++] = auxBytes[1];
            data[index++] = auxBytes[0];

            text = _costCenterDescription.PadRight(DESCRIPTION_SIZE, ' ').Substring(0, DESCRIPTION_SIZE);
            for (int i = 0; i < DESCRIPTION_SIZE; i++)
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

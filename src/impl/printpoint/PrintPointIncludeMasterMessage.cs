using System;
using System.Collections.Generic;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    /// <summary>
    /// Includes one master, the one at the head of MasterQueue; the caller dequeues it after each
    /// OK. The payload is the PIS (6 BCD bytes), the card (20 digits, 10 BCD bytes), the password
    /// (3 BCD bytes), all most significant byte first, and one byte of PermissionMaster bits.
    /// </summary>
    internal class PrintPointIncludeMasterMessage : AbstractMessage
    {
        #region Atributos de Classe

        private const int PIS_SIZE = 6;
        private const int CARD_SIZE = 10;
        private const int PASSWORD_SIZE = 3;
        private const int MESSAGE_SIZE = PIS_SIZE + CARD_SIZE + PASSWORD_SIZE + 1;

        /// <summary>
        /// Bit for the bobbin change permission, the one after those of PermissionMaster.
        /// </summary>
        private const byte BOBBIN_CHANGE_PERMISSION = 8;

        private Queue<Master> _masterQueue;

        #endregion

        #region Propriedades

        public Queue<Master> MasterQueue
        {
            get { return _masterQueue; }
            set { _masterQueue = value; }
        }

        #endregion

        #region Metodos de Instancia

        public PrintPointIncludeMasterMessage() : base(MessageType.Master)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];
            byte[] auxBytes;
            string prefix = "99";
            byte permission = 0;
            int index = 0;
            Master master = _masterQueue.Peek();

            // Each "99" prefix keeps the leading zeros; its byte is skipped after the reverse.
            auxBytes = Util.Int64ToBCD(long.Parse(prefix + master.Pis));
            Array.Reverse(auxBytes);
            for (int i = 1; i <= PIS_SIZE; i++)
            {
                data[index++] = auxBytes[i];
            }

            // Twenty digits exceed an Int64, so the card goes in two halves of ten digits.
            for (int half = 0; half < 2; half++)
            {
                auxBytes = Util.Int64ToBCD(long.Parse(prefix + master.Card.Substring(half * 10, 10)));
                Array.Reverse(auxBytes);
                for (int i = 1; i <= CARD_SIZE / 2; i++)
                {
                    data[index++] = auxBytes[i];
                }
            }

            auxBytes = Util.Int64ToBCD(long.Parse(prefix + master.Password));
            data[index++] = auxBytes[2];
            data[index++] = auxBytes[1];
            data[index++] = auxBytes[0];

            if (master.HasPenDriveProgrammingPermission)
                permission |= (byte)PermissionMaster.PenDriveProgramming;
            if (master.HasDataAndTimePermission)
                permission |= (byte)PermissionMaster.DateTime;
            if (master.HasTechniquesProgrammingPermission)
                permission |= (byte)PermissionMaster.ProgrammingTechnical;
            if (master.HasBobbinChangePermission)
                permission |= BOBBIN_CHANGE_PERMISSION;
            data[index++] = permission;

            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        #endregion
    }
}

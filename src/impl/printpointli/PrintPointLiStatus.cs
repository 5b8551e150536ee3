using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpointli
{
    /// <summary>
    /// Exposed to COM with a fixed GUID and a dual interface, so callers depend on the GUID and on
    /// the order of the members.
    /// </summary>
    [Guid("01475796-3364-4A9C-8FCC-ADD713548B8E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointLiStatus
    {
        /// <summary>
        /// Identificador para o parametro "Capacidade dos registros" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_RECORD_CAPACITY = 9;

        /// <summary>
        /// Identificador para o parametro "Capacidade das impressões digitais" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_FINGERPRINT_CAPACITY = 7;

        /// <summary>
        /// Identificador para o parametro "Capacidade dos usuários" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_USERS_CAPACITY = 8;

        /// <summary>
        /// Identificador para o parametro "Ocupação dos administradores" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_MASTER_OCCUPATION = 1;

        /// <summary>
        /// Identificador para o parametro "Ocupação das senhas" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_PASSWORD_OCCUPATION = 4;

        /// <summary>
        /// Identificador para o parametro "Ocupação das impressões digitais" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_FINGERPRINT_OCCUPATION = 3;

        /// <summary>
        /// Identificador para o parametro "Ocupação dos usuários" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_USER_OCCUPATION = 2;

        /// <summary>
        /// Identificador para o parametro "Quantidade total de registros" na mensagem bio de status.
        /// </summary>
        internal const short STATUS_RECORDS_TOTAL = 6;


        /// <summary>
        /// Capacidade dos registros.
        /// </summary>
        private int _recordsCapacity;

        /// <summary>
        /// Capacidade das impressões digitais.
        /// </summary>
        private int _fingerprintCapacity;

        /// <summary>
        /// Capacidade dos usuários.
        /// </summary>
        private int _usersCapacity;

        /// <summary>
        /// Ocupação dos administradores.
        /// </summary>
        private int _masterOccupation;

        /// <summary>
        /// Ocupação das senhas.
        /// </summary>
        private int _passwordOccupation;

        /// <summary>
        /// Ocupação das impressões digitais.
        /// </summary>
        private int _fingerprintOccupation;

        /// <summary>
        /// Ocupação dos usuarios.
        /// </summary>
        private int _userOccupation;

        /// <summary>
        /// Versão da firmware.
        /// </summary>
        private string _firmwareVersion;

        /// <summary>
        /// Versão da MRP.
        /// </summary>
        private string _mrpVersion;

        /// <summary>
        /// Quantidade total de registros.
        /// </summary>
        private int _recordsTotal;


        /// <summary>
        /// Capacidade dos registros.
        /// </summary>
        public int RecordsCapacity
        {
            // The setters are internal, so only this library fills in the status values.
            get { return _recordsCapacity; }
            internal set { _recordsCapacity = value; }
        }

        /// <summary>
        /// Capacidade das impressões digitais.
        /// </summary>
        public int FingerprintCapacity
        {
            get { return _fingerprintCapacity; }
            internal set { _fingerprintCapacity = value; }
        }

        /// <summary>
        /// Capacidade dos usuários.
        /// </summary>
        public int UsersCapacity
        {
            get { return _usersCapacity; }
            internal set { _usersCapacity = value; }
        }

        /// <summary>
        /// Ocupação dos administradores.
        /// </summary>
        public int MasterOccupation
        {
            get { return _masterOccupation; }
            internal set { _masterOccupation = value; }
        }

        /// <summary>
        /// Ocupação das senhas.
        /// </summary>
        public int PasswordOccupation
        {
            get { return _passwordOccupation; }
            internal set { _passwordOccupation = value; }
        }

        /// <summary>
        /// Ocupação das impressões digitais.
        /// </summary>
        public int FingerprintOccupation
        {
            get { return _fingerprintOccupation; }
            internal set { _fingerprintOccupation = value; }
        }

        /// <summary>
        /// Ocupação dos usuário.
        /// </summary>
        public int UserOccupation
        {
            get { return _userOccupation; }
            internal set { _userOccupation = value; }
        }

        /// <summary>
        /// Versão da firmware.
        /// </summary>
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            internal set { _firmwareVersion = value; }
        }

        /// <summary>
        /// Versão da MRP.
        /// </summary>
        public string MRPVersion
        {
            get { return _mrpVersion; }
            internal set { _mrpVersion = value; }
        }

        /// <summary>
        /// Quantidade total de registros.
        /// </summary>
        public int RecordsTotal
        {
            get { return _recordsTotal; }
            internal set { _recordsTotal = value; }
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        public PrintPointLiStatus()
        {
            
        }
    
    }
}

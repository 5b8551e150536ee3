/*
 * Builds the 3-byte activation payload that carries a device password.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointExchangeSealREP : AbstractMessage
    {
        #region Public Constants

        /// <summary>
        /// GetSize returns this value, so it also sets the length of the array built in GetData.
        /// </summary>
        public const int MESSAGE_SIZE = 3;

        #endregion

        #region Private Fields

        private string _password;

        #endregion

        #region Public Properties

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        #endregion

        #region Public Methods

        public PrintPointExchangeSealREP() : base(MessageType.Activation)
        {
        }

        #endregion

        #region Protected Methods

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];
            byte[] password;

            string prefix = "99";
            // The password is forced to 6 digits and prefixed with "99", so "1234" becomes
            // 99001234 before BCD encoding; a non-numeric or unset password makes this line throw.
            password = Util.Int64ToBCD(long.Parse(prefix + _password.PadLeft(6, '0').Substring(0, 6)));

            // The first three BCD bytes are written in reverse order.
            data[0] = password[2];
            data[1] = password[1];
            data[2] = password[0];

            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        #endregion
    }
}

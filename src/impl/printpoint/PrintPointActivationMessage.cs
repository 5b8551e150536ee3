/*
 * Three-byte activation message that carries a password, prefixed with the fixed "99", as a BCD
 * number.
 */
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	internal class PrintPointActivationMessage : org.pelravio.brividex.watchComm.api.AbstractMessage
	{
		public const int MESSAGE_SIZE = 3;

		#region Atributes

		private string _password;
		public string Password 
		{
			get
			{
				return _password;
			}
			set
			{
				this._password = value; 
			}
		}

		#endregion


		public PrintPointActivationMessage() : base(MessageType.Activation)
		{
		}

		public override byte[] GetData()
		{
			byte[] data = new byte[GetSize()];
			byte[] bkEncoded;
			
			const string sFixedKeyType = "99";
			// Example: password "1234" becomes 99001234, and a longer password keeps only its
			// first six characters. A null password throws NullReferenceException, and non-digits
			// make long.Parse throw FormatException.
			bkEncoded = Util.Int64ToBCD( long.Parse(sFixedKeyType + _password.PadLeft(6, '0').Substring(0, 6)) );

			//encoded password in BCD (int, mantissa)
			data[0] = bkEncoded[2];
			data[1] = bkEncoded[1];
			data[2] = bkEncoded[0];
			
			return data;
		}

		public override int GetSize()
		{
			return MESSAGE_SIZE;
		}
	}
}

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	internal class PrintPointSendDisplayMessage_Message : AbstractMessage
	{
		public const int MESSAGE_SIZE = 21;

		#region Atributes

		private short _code;
		public short Code 
		{
			get
			{
				return _code;
			}
			set
			{
				this._code = value; 
			}
		}
		
		private string _message;
		public string Message 
		{
			get
			{
				return _message;
			}
			set
			{
				this._message = value; 
			}
		}

		#endregion

		public PrintPointSendDisplayMessage_Message() : base(MessageType.SendDisplayMessage)
		{}

		/// <summary>
		/// Byte 0 is the code in BCD and bytes 1-20 hold the text, one byte per character in the
		/// default code page. The text is space-padded or cut to 20 characters, and that value is
		/// stored back into Message.
		/// </summary>
		public override byte[] GetData()
		{
			byte[] data = new byte[GetSize()];
			// The cast to byte wraps any code above 255 before the BCD conversion.
			data[0] = (Util.Int64ToBCD((byte) _code))[0];
			_message = _message.PadRight(20, ' ').Substring(0, 20);
			for (int i = 0; i < _message.Length; i++)
				data[i + 1] = System.Text.Encoding.Default.GetBytes(_message.Substring(i, 1))[0];
			return data;
		}

		public override int GetSize()
		{
			return MESSAGE_SIZE;
		}
	}
}

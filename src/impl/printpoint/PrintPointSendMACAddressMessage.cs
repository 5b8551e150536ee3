/*
 * Builds the six-byte SendMACAddress message, one byte per address part, with each part given as a
 * hex string. GetData normalises each part and writes the result back to its field, so afterwards
 * the properties return the padded, truncated text.
 */
using System;
using System.Globalization;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	internal class PrintPointSendMACAddressMessage : AbstractMessage
	{
		public const int MESSAGE_SIZE = 6;

		private string _macAddressPart1 = null;
		private string _macAddressPart2 = null;
		private string _macAddressPart3 = null;
		private string _macAddressPart4 = null;
		private string _macAddressPart5 = null;
		private string _macAddressPart6 = null;

		public string MacAddressPart1
		{
			get
			{
				return this._macAddressPart1;
			}
			set
			{
				this._macAddressPart1 = value;
			}
		}

		public string MacAddressPart2
		{
			get
			{
				return this._macAddressPart2;
			}
			set
			{
				this._macAddressPart2 = value;
			}
		}

		public string MacAddressPart3
		{
			get
			{
				return this._macAddressPart3;
			}
			set
			{
				this._macAddressPart3 = value;
			}
		}

		public string MacAddressPart4
		{
			get
			{
				return this._macAddressPart4;
			}
			set
			{
				this._macAddressPart4 = value;
			}
		}

		public string MacAddressPart5
		{
			get
			{
				return this._macAddressPart5;
			}
			set
			{
				this._macAddressPart5 = value;
			}
		}

		public string MacAddressPart6
		{
			get
			{
				return this._macAddressPart6;
			}
			set
			{
				this._macAddressPart6 = value;
			}
		}

		public PrintPointSendMACAddressMessage()
			: base(MessageType.SendMACAddress)
		{
		}

		public override byte[] GetData()
		{
			byte[] data = new byte[this.GetSize()];

			// Each part is padded to two characters with '0' and cut to its first two, so "a"
			// becomes "0a" and "1F3" becomes "1F". A null part throws.
			this._macAddressPart1 = this._macAddressPart1.PadLeft(2, char.Parse("0")).Substring(0, 2);
			this._macAddressPart2 = this._macAddressPart2.PadLeft(2, char.Parse("0")).Substring(0, 2);
			this._macAddressPart3 = this._macAddressPart3.PadLeft(2, char.Parse("0")).Substring(0, 2);
			this._macAddressPart4 = this._macAddressPart4.PadLeft(2, char.Parse("0")).Substring(0, 2);
			this._macAddressPart5 = this._macAddressPart5.PadLeft(2, char.Parse("0")).Substring(0, 2);
			this._macAddressPart6 = this._macAddressPart6.PadLeft(2, char.Parse("0")).Substring(0, 2);

			// Each part is parsed as hexadecimal, so "0a" gives 10 and "1F" gives 31. A non-hex
			// character throws a FormatException. Because all six parts are normalised before any
			// parse, the fields stay updated even then.
			data[0] = (byte)Int32.Parse(this._macAddressPart1, NumberStyles.HexNumber);
			data[1] = (byte)Int32.Parse(this._macAddressPart2, NumberStyles.HexNumber);
			data[2] = (byte)Int32.Parse(this._macAddressPart3, NumberStyles.HexNumber);
			data[3] = (byte)Int32.Parse(this._macAddressPart4, NumberStyles.HexNumber);
			data[4] = (byte)Int32.Parse(this._macAddressPart5, NumberStyles.HexNumber);
			data[5] = (byte)Int32.Parse(this._macAddressPart6, NumberStyles.HexNumber);

			return data;
		}

		public override int GetSize()
		{
			return PrintPointSendMACAddressMessage.MESSAGE_SIZE;
		}
	}
}

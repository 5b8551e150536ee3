/*
 * Builds the 12-byte FirstActivation message from a serial number and a password, both of which
 * must be set and hold only digits. The serial is padded to 17 digits and split into its first
 * nine and next eight. Each part, and the password, gets a "99" prefix and is converted with
 * Util.Int64ToBCD. Bytes 4 to 0, 3 to 0 and 2 to 0 of the three conversions are then copied,
 * highest index first.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	internal class PrintPointFirstActivationMessage : AbstractMessage
	{
		public const int MESSAGE_SIZE = 12;

		private string _serialNumber = null;
		private string _password = null;

		public string SerialNumber
		{
			get
			{
				return this._serialNumber;
			}
			set
			{
				this._serialNumber = value;
			}
		}

		public string Password
		{
			get
			{
				return this._password;
			}
			set
			{
				this._password = value;
			}
		}

		public PrintPointFirstActivationMessage()
			: base(MessageType.FirstActivation)
		{
		}

		public override byte[] GetData()
		{
			byte[] data = new byte[this.GetSize()];
			byte[] tempData;

			int dataIndex = 0;

			string PRINTPOINT_ACTIVATION_PREFIX = "99";
			string serialFirstPart = "";
			string serialSecondPart = "";
			// PadLeft never truncates, so digits after the seventeenth are ignored. For example,
			// serial "12345" gives "990000000000" and "99000012345".
			string serialDigits = this._serialNumber.PadLeft(17, char.Parse("0"));
			string passwordDigits = "";

			serialFirstPart = PRINTPOINT_ACTIVATION_PREFIX + "0" + serialDigits.Substring(0, 9).PadLeft(9, char.Parse("0"));
			tempData = Util.Int64ToBCD(Int64.Parse(serialFirstPart));

			data[dataIndex++] = tempData[4];
			data[dataIndex++] = tempData[3];
			data[dataIndex++] = tempData[2];
			data[dataIndex++] = tempData[1];
			data[dataIndex++] = tempData[0];

			serialSecondPart = PRINTPOINT_ACTIVATION_PREFIX + serialDigits.Substring(9, 8).PadLeft(9, char.Parse("0"));
			tempData = Util.Int64ToBCD(Int64.Parse(serialSecondPart));

			data[dataIndex++] = tempData[3];
			data[dataIndex++] = tempData[2];
			data[dataIndex++] = tempData[1];
			data[dataIndex++] = tempData[0];

			// Only the first six password characters are used.
			passwordDigits = PRINTPOINT_ACTIVATION_PREFIX + this._password.PadLeft(6, char.Parse("0")).Substring(0, 6);
			tempData = Util.Int64ToBCD(Int64.Parse(passwordDigits));

			data[dataIndex++] = tempData[2];
			data[dataIndex++] = tempData[1];
			data[dataIndex++] = tempData[0];

			return data;
		}

		public override int GetSize()
		{
			return PrintPointFirstActivationMessage.MESSAGE_SIZE;
		}
	}
}

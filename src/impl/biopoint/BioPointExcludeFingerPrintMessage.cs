/*
 * Builds the 10-byte exclusion payload for a card. The key "99" plus the card number is split into
 * two 12-digit numbers, and each one contributes five BCD bytes. An empty card number leaves all
 * ten bytes zero. A null one throws NullReferenceException, and a non-digit character makes
 * Int64.Parse throw FormatException.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.biopoint
{
	/// <summary>
	///  Custom exclude Employee from the clock 
	/// </summary>
	internal class BioPointExcludeFingerPrintMessage : AbstractMessage
	{
		public const int PARTIAL_MESSAGE_SIZE = 10;

		private string _cardNumber;
		public string CardNumber 
		{
			get
			{
				return _cardNumber;
			}
			set
			{
				this._cardNumber = value; 
			}
		}

		public override byte[] GetData()
		{
            int i = 0;
            byte[] bkTemp = new byte[0];
            string sKeyType = "99";
            string sDataTemp = "";
            string sDataTemp1;
            string sDataTemp2;

			byte[] data = new byte[this.GetSize()];
			if (_cardNumber.Length > 0)
			{
				// The card number is left-padded with zeros and cut to 20 characters, so with the
				// prefix the key has 22 characters.
				sDataTemp = sKeyType + _cardNumber.PadLeft(20, char.Parse("0")).Substring(0, 20);
				// divide the key into two parts
				sDataTemp1 = sDataTemp.Substring(0, 12);
				// Example: card "123" gives "99" + "00000000000000000123", so part one is
				// "990000000000" and part two is "99" + "0000000123" = "990000000123".
				sDataTemp2 = sKeyType + sDataTemp.Substring(12);
				//generate part 1 of the key
				bkTemp = new byte[5];
				
				// Elements 4 down to 0 of the BCD array are written in that order; any other
				// elements are not used.
				bkTemp[0] = Util.Int64ToBCD(Int64.Parse(sDataTemp1))[4];
				bkTemp[1] = Util.Int64ToBCD(Int64.Parse(sDataTemp1))[3];
				bkTemp[2] = Util.Int64ToBCD(Int64.Parse(sDataTemp1))[2];
				bkTemp[3] = Util.Int64ToBCD(Int64.Parse(sDataTemp1))[1];
				bkTemp[4] = Util.Int64ToBCD(Int64.Parse(sDataTemp1))[0];
					
				for (int y = 0; y < bkTemp.Length; y++)
				{
					data[i++] = bkTemp[y];
				}
                //generate part 2 of the key
                bkTemp = new byte[5];

				bkTemp[0] = Util.Int64ToBCD(Int64.Parse(sDataTemp2))[4];
				bkTemp[1] = Util.Int64ToBCD(Int64.Parse(sDataTemp2))[3];
				bkTemp[2] = Util.Int64ToBCD(Int64.Parse(sDataTemp2))[2];
				bkTemp[3] = Util.Int64ToBCD(Int64.Parse(sDataTemp2))[1];
				bkTemp[4] = Util.Int64ToBCD(Int64.Parse(sDataTemp2))[0];


				for (int y = 0; y < bkTemp.Length; y++)
				{
					data[i++] = bkTemp[y];
				}
			}
			return data;
		}

		public override int GetSize()
		{
			return BioPointExcludeFingerPrintMessage.PARTIAL_MESSAGE_SIZE;
		}
	}
}

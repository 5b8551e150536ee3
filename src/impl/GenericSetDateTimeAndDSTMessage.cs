/*
 * Builds the fixed 11-byte SetDateAndDST message from a date-time and optional daylight-saving
 * start and end dates. Bytes 0 to 6 carry day, month, year, a zero byte, hour, minute and second.
 * Bytes 7 to 10 carry the start day and month, then the end day and month. Each value is the first
 * byte of Util.Int64ToBCD's output.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
	internal class GenericSetDateTimeAndDSTMessage : AbstractMessage
	{

		public const int GENERIC_DATE_AND_DST_MESSAGE_SIZE = 11;
		private DateTime date;
		private DateTime? dstBegining;
		private DateTime? dstEnding;

		/// <summary>
		/// Both bounds arrive non-null here. Only the parameterless constructor or the properties
		/// can leave them null.
		/// </summary>
		public GenericSetDateTimeAndDSTMessage( DateTime date , DateTime dstBeginig , DateTime dstEnding ): base ( MessageType.SetDateAndDST )
		{
			this.date = date;
			this.dstBegining = dstBeginig;
			this.dstEnding = dstEnding;
		}

		public GenericSetDateTimeAndDSTMessage() : base ( MessageType.SetDateAndDST )
		{
		}

		public DateTime Date
		{
			get
			{
				return date;
			}
			set
			{
				date = value;
			}
		}

		public DateTime? DSTBegining
		{
			get
			{
				return dstBegining;
			}
			set
			{
				dstBegining = value;
			}
		}

		public DateTime? DSTEnding
		{
			get
			{
				return dstEnding;
			}
			set
			{
				dstEnding = value;
			}
		}

		public override string ToString()
		{
			string ret = "Date and Daylight Saving Time Message";
			ret += "\nDate and Time: " + Date.ToString();
			ret += "\nDaylight Saving Time Begining: " + DSTBegining.ToString();
			ret += "\nDaylight Saving Time End: " + DSTEnding.ToString();
			return ret;
		}



		public override byte[] GetData()
		{

			byte[] ret = new byte[GENERIC_DATE_AND_DST_MESSAGE_SIZE];

			ret[0] = Util.Int64ToBCD(this.Date.Day)[0];
			ret[1] = Util.Int64ToBCD(this.Date.Month)[0];
			// The year is sent minus 2000, so only years 2000 to 2099 give values from 0 to 99.
			ret[2] = Util.Int64ToBCD(this.Date.Year - 2000)[0];
			ret[3] = 0x00;
			ret[4] = Util.Int64ToBCD(this.Date.Hour)[0];
			ret[5] = Util.Int64ToBCD(this.Date.Minute)[0];
			ret[6] = Util.Int64ToBCD(this.Date.Second)[0];

			// If either bound is missing, all four DST bytes are zero rather than carrying half a
			// range.
			if (DSTBegining == null || DSTEnding == null)
			{
				ret[7] = ret[8] = ret[9] = ret[10] = 0x00;
			}
			else
			{
				ret[7] = Util.Int64ToBCD(this.DSTBegining.Value.Day)[0];
				ret[8] = Util.Int64ToBCD(this.DSTBegining.Value.Month)[0];
				ret[9] = Util.Int64ToBCD(this.DSTEnding.Value.Day)[0];
				ret[10] = Util.Int64ToBCD(this.DSTEnding.Value.Month)[0];
			}
			return ret;
		}

		public override int GetSize()
		{
			return GENERIC_DATE_AND_DST_MESSAGE_SIZE;
		}

	}
}

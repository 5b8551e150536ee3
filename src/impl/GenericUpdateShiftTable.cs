/*
 * Builds a 26-byte shift-table message: a two-byte table Id, then two-byte start and end values
 * for each entry of ShiftTable, which must be set before GetData. The buffer fits at most six
 * entries, since 2 + 6 × 4 = 26; a seventh entry indexes past the buffer and throws.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
	internal class GenericUpdateShiftTable : AbstractMessage
	{
		private int GENERIC_UPDATE_SHIFT_TABLE_SIZE = 26;

		private ShiftTableCollection _ShiftTable;
		public ShiftTableCollection ShiftTable
		{
			get { return _ShiftTable; }
			set { _ShiftTable = value; }
		}


		public override int GetSize()
		{
			return GENERIC_UPDATE_SHIFT_TABLE_SIZE;
		}

		public override byte[] GetData()
		{
			byte[] returnData = new byte[GENERIC_UPDATE_SHIFT_TABLE_SIZE];
			byte[] byteseries;
			short i = 0;
			

			byteseries = Util.Int64ToBCD(this._ShiftTable.Id);
			Array.Reverse(byteseries);
			// The converted bytes are reversed. A two-byte result fills both slots, while any
			// other length puts only its first byte in the second slot and leaves the first slot
			// at zero.
			if (byteseries.Length == 2)
			{
				returnData[0] = byteseries[0];
				returnData[1] = byteseries[1];
			}
			else
			{
				returnData[1] = byteseries[0];
			}

			i = (short)(i + 2);

			foreach (ShiftTable item in _ShiftTable)
			{
				Array.Clear(byteseries, 0, byteseries.Length);
				byteseries = Util.Int64ToBCD(Convert.ToInt64(item.Inicio));
				Array.Reverse(byteseries);
				if (byteseries.Length == 2)
				{
					returnData[i] = byteseries[0];
					returnData[i + 1] = byteseries[1];
				}
				else
				{
					returnData[i + 1] = byteseries[0];
				}

				i = (short)(i + 2);

				Array.Clear(byteseries, 0, byteseries.Length);
				byteseries = Util.Int64ToBCD(Convert.ToInt64(item.Fim));
				Array.Reverse(byteseries);
				if (byteseries.Length == 2)
				{
					returnData[i] = byteseries[0];
					returnData[i + 1] = byteseries[1];
				}
				else
				{
					returnData[i + 1] = byteseries[0];
				}
				i = (short)(i + 2);
			}

			return returnData;
		}
	}
}

/*
 * Serializes a block of up to four employee records, each with PIS, name, password and cost
 * center, into an outgoing message. Callers set BlockNumber, ActionTypeEmployeeList and CardVector
 * before GetSize or GetData, and CardVector must not be null, since the card count reads its
 * length. Both methods rely on GetCardNumberInThisMessage, so the buffer is a 5-byte header plus
 * 64 bytes per included card.
 */
using System;
using System.Text;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	/// <summary>
	/// Summary description for PrintPointHandleEmployeeWithCostCenterMessage.
	/// </summary>
	class PrintPointHandleEmployeeWithCostCenterMessage: AbstractMessage
	{
		
		private const int MESSAGE_SIZE_OF_FIXED_AREA = 5;
		private const int DATA_AREA_FIXED_SIZE = 64;
		
		// PrintPoint mustn't receive more than 4 employees in one message cause printmessage can pass 255 byte
		private const int MaximumCardNumberinThisMessage=4;
		
		private EmployeeListActionType _actionTypeEmployeeList;
		private PrintPointEmployee[] _cardVector;

		private byte _blockNumber;
		
		#region Properties
		/// <summary>
		/// Action type employee list
		/// </summary>
		public EmployeeListActionType ActionTypeEmployeeList
		{
			get
			{
				return _actionTypeEmployeeList;
			}
			set
			{
				 _actionTypeEmployeeList = value;
			}
		}

		/// <summary>
		/// Card vector
		/// </summary>
		internal PrintPointEmployee[] CardVector
		{
			get
			{
				return _cardVector;
			}
			set
			{
				_cardVector = value;
			}
		}

		/// <summary>
		/// Block Number
		/// </summary>
		public byte BlockNumber
		{
			get
			{
				return _blockNumber;
			}
			set
			{
				_blockNumber = value;
			}
		}

		#endregion

		/// <summary>
		/// constructor
		/// </summary>
		public PrintPointHandleEmployeeWithCostCenterMessage()
		{
			
		}

		/// <summary>
		/// GetData
		/// </summary>
		/// <returns></returns>
		public override byte[] GetData()
		{
			byte[] data = new byte[GetSize()];

			int index=0;
			
			// Header order is: raw block number, BCD card count, BCD action type, then two flag
			// bytes from Util.SwitchBits, the second with only its last flag set.
			data[index++]=_blockNumber;
			data[index++]=Util.Int64ToBCD(long.Parse(GetCardNumberInThisMessage().ToString()))[0];
			data[index++]=Util.Int64ToBCD((int)_actionTypeEmployeeList)[0];
			data[index++]=Util.SwitchBits(false,false,false,false,false,false,false,false);
			data[index++]=Util.SwitchBits(false,false,false,false,false,false,false,true);

			for(int i=0; i < GetCardNumberInThisMessage() ; i++)
			{
				string prefix="99";
                PrintPointEmployee card = _cardVector[i];

				//Pis
				byte[] dataAux=new byte[6];
				// The "99" prefix keeps leading zeros of the PIS through the long parse; after
				// reversal, bytes 1 to 6 are written as a fixed 6-byte field.
				dataAux=Util.Int64ToBCD(long.Parse(prefix + card.Pis));
				Array.Reverse(dataAux);
				for(int j=1;j<7;j++)
				{
					data[index++]=dataAux[j];
				}
				
				//name
				for(int w=0;w<52;w++)
				{
					// Exactly 52 characters are written, each as the low byte of its UTF-16 form,
					// so a shorter name makes Substring throw.
					data[index++] = Encoding.Unicode.GetBytes(card.Name.Substring(w,1))[0];
				}

				//password
				dataAux=new byte[4];
				// The first three BCD bytes are written in reverse order; unlike the cost center,
				// the password is not zero-padded.
				dataAux=Util.Int64ToBCD(long.Parse((prefix+card.Password)));
				data[index++] = dataAux[2];
				data[index++] = dataAux[1];
				data[index++] = dataAux[0];

                //CostCenter

                dataAux = new byte[4];
                // Padded to six digits before prefixing, e.g. 123 becomes 99000123.
                dataAux = Util.Int64ToBCD(long.Parse((prefix + card.CostCenter.ToString().PadLeft(6, char.Parse("0")))));
                data[index++] = dataAux[2];
                data[index++] = dataAux[1];
                data[index++] = dataAux[0];
			}
			return data;
		}
		
		/// <summary>
		/// getsize
		/// </summary>
		/// <returns></returns>
		public override int GetSize()
		{


			return MESSAGE_SIZE_OF_FIXED_AREA + ( GetCardNumberInThisMessage() * DATA_AREA_FIXED_SIZE );
		}

		public int GetCardNumberInThisMessage()
		{
			// Up to four cards (4 × 64 = 256) are all sent. With five or more, the count is capped
			// at MaximumCardNumberinThisMessage, e.g. 7 cards give 4 and a size of 261, and the
			// later cards are left out.
			if((_cardVector.Length * DATA_AREA_FIXED_SIZE)<=256)
			{
				return _cardVector.Length;
			}
			else
			{
				if(MaximumCardNumberinThisMessage > _cardVector.Length)
				{
					return _cardVector.Length;
				}
				return MaximumCardNumberinThisMessage;
			}
		}

	}
}

using System;
using System.Text;

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
	/// <summary>
	/// One block of an employee list: the header of PrintPointHandleEmployeeWithCostCenterMessage
	/// with the password flag in its last bit, then per employee the PIS, the name and, only when
	/// passwords are used, the password.
	/// </summary>
	class PrintPointHandleEmployeeMessage: AbstractMessage
	{
		
		private const int MESSAGE_SIZE_OF_FIXED_AREA = 5;
		private const int DATA_AREA_FIXED_SIZE = 58;
		private const int PASSWORD_SIZE = 3;
		
		// PrintPoint mustn't receive more than 4 employees in one message cause printmessage can pass 255 byte
		private const int MaximumCardNumberinThisMessage=4;
		
		private EmployeeListActionType _actionTypeEmployeeList;
		private bool _usesPassword;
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
		/// Says if the employees carry passwords
		/// </summary>
		public bool UsesPassword
		{
			get
			{
				return _usesPassword;
			}
			set
			{
				_usesPassword = value;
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
		public PrintPointHandleEmployeeMessage()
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
			
			data[index++]=_blockNumber;
			data[index++]=Util.Int64ToBCD(long.Parse(GetCardNumberInThisMessage().ToString()))[0];
			data[index++]=Util.Int64ToBCD((int)_actionTypeEmployeeList)[0];
			data[index++]=Util.SwitchBits(false,false,false,false,false,false,false,false);
			data[index++]=Util.SwitchBits(false,false,false,false,false,false,false,_usesPassword);

			for(int i=0; i < GetCardNumberInThisMessage() ; i++)
			{
				string prefix="99";
				PrintPointEmployee card = _cardVector[i];

				//Pis: six BCD bytes, most significant first; the "99" byte is skipped
				byte[] dataAux=Util.Int64ToBCD(long.Parse(prefix + card.Pis));
				Array.Reverse(dataAux);
				for(int j=1;j<7;j++)
				{
					data[index++]=dataAux[j];
				}
				
				//name: low byte of each character, as the cost center variant sends it
				for(int w=0;w<52;w++)
				{
					data[index++] = Encoding.Unicode.GetBytes(card.Name.Substring(w,1))[0];
				}

				//password: three BCD bytes, most significant first
				if(_usesPassword)
				{
					dataAux=Util.Int64ToBCD(long.Parse((prefix+card.Password)));
					data[index++] = dataAux[2];
					data[index++] = dataAux[1];
					data[index++] = dataAux[0];
				}
			}
			return data;
		}
		
		/// <summary>
		/// getsize
		/// </summary>
		/// <returns></returns>
		public override int GetSize()
		{
			return MESSAGE_SIZE_OF_FIXED_AREA + ( GetCardNumberInThisMessage() * GetDataAreaSize() );
		}

		/// <summary>
		/// Size of one employee: PIS and name, plus the password when used.
		/// </summary>
		private int GetDataAreaSize()
		{
			return DATA_AREA_FIXED_SIZE + (_usesPassword ? PASSWORD_SIZE : 0);
		}

		/// <summary>
		/// Number of employees of CardVector that go in this block: all of them when they fit in
		/// 256 bytes, otherwise at most MaximumCardNumberinThisMessage.
		/// </summary>
		public int GetCardNumberInThisMessage()
		{
			if((_cardVector.Length * GetDataAreaSize())<=256)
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

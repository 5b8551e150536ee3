/*
 * Frames messages for the modem protocol and parses its replies. GetPacket writes a start byte,
 * the protocol type, the function code, the time stamp, the body length as four ASCII digits, the
 * body, the checksum as three decimal digit characters, and a stop byte. PacketFactory(byte[])
 * reads the same layout back. The two static mapping methods translate between library message
 * types and modem codes and accept only the cases they list. Both constructors write the shared
 * start and stop IDs, so creating a ModemPacket switches the delimiters for every packet and for
 * AbstractPacket.GetPackets.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.modem
{
	///<summary>
	/// Summary description for ModemPacket.
	///</summary>
	internal class ModemPacket : AbstractPacket
	{
		#region Attributes

		private const byte START_ID = 0x02; // If default values are modified, update startID and stopID
		private const byte STOP_ID = 0x03; // properties documentation.
		private const byte PROTOCOL_TYPE = 0x20;
		
		/// <remarks> 
		/// size of the packet without the message data
		/// </remarks>
		const int MODEM_PACKET_SIZE = 12;

		#endregion

		#region Constructors

		public ModemPacket(Byte address, MessageType function, AbstractMessage msg)
		{
			this.StartID = START_ID;
			this.StopID = STOP_ID;
			this.data = msg;
			this.Function = function;
			// The time stamp is fixed at construction and feeds both the header and the checksum.
			this.timeStamp = AbstractProtocol.GetTimeStamp(); 				
			this.watchAddress = address;
		}

		public ModemPacket()
		{
			this.StartID = START_ID;
			this.StopID = STOP_ID;
		}

		#endregion

		#region Methods

		///<summary>
		/// Returns the packet size
		///</summary>
		protected override int GetPacketSize()
		{
			// Example: a 3-byte body gives a 15-byte frame.
			return ModemPacket.MODEM_PACKET_SIZE + ((this.data == null)? 0: this.data.GetSize());
		}	

		public override Byte GetFunction()
		{
			return (byte) ModemPacket.GenericToSpecificMessageType(type);
		}
		
		public static ModemPacket PacketFactory(MessageType type, Byte watchAddress)
		{
			AbstractMessage msg;
			// Passing null data builds the request form of the message; types that MessageFactory
			// does not handle throw NotImplementedException.
			msg = ModemPacket.MessageFactory(type, null);
			return new ModemPacket(watchAddress, type, msg);
		}
		
		public static AbstractMessage MessageFactory(MessageType type, Byte[] data)
		{
			AbstractMessage msg = null;

			switch (type)
			{
				case MessageType.TerminateConnection :
				{
					msg = new NoDataMessage();
					break;
				}
				case MessageType.InquirySoftwareIdentification:
				{
					msg = new ModemSoftwareIdentificationMessage();
					break;
				}	
				case MessageType.SoftwareIdentificationResponse :
				{
					msg = new ModemSoftwareIdentificationMessage(data);
					break;
				}		
				default:
					throw new NotImplementedException("MessageType not supported.");
			}
			
			return msg;
		}
				
		/// <summary>
		/// Converts from Modem message type to the generic Library's  message types.
		/// </summary>
		public static MessageType SpecificToGenericMessageType(ModemMessageType type)
		{
			MessageType functionType ;
			switch (type)
			{
				case ModemMessageType.OK: 
				{
					functionType = MessageType.OK; 
					break;
				}
				case ModemMessageType.SoftwareIdentificationResponse: 
				{
					functionType = MessageType.SoftwareIdentificationResponse; 
					break;
				}				
				default:
					throw new NotImplementedException("MessageType not supported.");
			}    
			return functionType;
		}

		/// <summary>
		/// Converts from generic message type to modem message type.
		/// </summary>
		public static ModemMessageType GenericToSpecificMessageType(MessageType type)
		{
			ModemMessageType functionType;
			switch (type)
			{
				case MessageType.InquirySoftwareIdentification:
				{
					functionType = ModemMessageType.InquirySoftwareIdentification; 
					break;
				}
				case MessageType.TerminateConnection: 
				{
					functionType = ModemMessageType.TerminateConnection; 
					break;
				}
				case MessageType.SoftwareIdentificationResponse: 
				{
					functionType = ModemMessageType.SoftwareIdentificationResponse; 
					break;
				}
				case MessageType.OK: 
				{
					functionType = ModemMessageType.OK; 
					break;
				}
				default:
					throw new NotImplementedException("MessageType not supported.");
			}    
			return functionType;
		}

		///<summary>
		/// Update check sum value.
		///</summary>
		protected override void UpdateCheckSum()
		{
			Byte calc = 0x00;							
			int i;						
		
			// The checksum is the XOR of the protocol type, the function code, the time stamp, the
			// four length-digit bytes and every body byte; the start byte, stop byte and address
			// are not included.
			calc = (byte) (calc ^ ModemPacket.PROTOCOL_TYPE);			
			calc = (byte) (calc ^ this.GetFunction());			
			calc = (byte) (calc ^ timeStamp);				

			//Calculate data length checksum
			String dataLengthString = this.GetDataSize().ToString().PadLeft(4, '0');
			for (i = 0; i < dataLengthString.Length; i++)
				calc ^= System.Text.Encoding.Default.GetBytes(dataLengthString.Substring(i, 1))[0];
	
			//Calculates Message Data (including message length)
			Byte[] bkTemp = data.GetData();
			
			if (bkTemp != null)
			{
				for (i = 0; i < bkTemp.Length; i++)
				{
					calc = (byte) (calc ^ bkTemp[i]);
				}
			}

			this.checkSum = calc;
		}
	
		public static ModemPacket PacketFactory(byte[] packet)
		{
			ModemPacket mPacked = new ModemPacket();
			// Index 2 skips the start byte and the protocol type byte. The address is not in the
			// frame and is set to 0.
			int i = 2;
           
			mPacked.watchAddress = 0x00000000; 
			
			mPacked.Function = ModemPacket.SpecificToGenericMessageType((ModemMessageType)packet[i++]);

			mPacked.timeStamp = packet[i++];

			//Calculates Message Data (including message length)
			String s = "";
			for(int c=1; c<=4; c++)
				s += System.Text.Encoding.Default.GetString(new byte[] {packet[i++]});
			int dataLength = (Int32.Parse(s));
			// The body must fit in the bytes left after reserving three for the checksum; a
			// non-digit length makes Int32.Parse throw FormatException.
			if (dataLength < 0 || dataLength > packet.Length - i - 3)
			{
				throw new ArgumentException("Invalid packet data length.");
			}
			// When the length is zero, Data is left unset, because its setter rejects null.
			if (dataLength > 0)
			{
				byte[] bkData = new byte[dataLength];
				for(int c=0; c<dataLength; c++)
					bkData[c] = packet[i++];

				mPacked.Data = ModemPacket.MessageFactory(mPacked.Function, bkData);
			}
			
			s = "";
			for(int c = 1; c <= 3; c++)
				s += System.Text.Encoding.Default.GetString(new byte[] {packet[i++]});
			// The three decimal digits are parsed and cast to byte; the value is stored, not
			// compared with a recomputed checksum.
			mPacked.checkSum = (Byte) Int32.Parse(s);

			return mPacked;
		
		}

		public override byte[] GetPacket()
		{
			int iLength = 0;
			byte[] packet;
			int i = 0;
		
			iLength = this.GetPacketSize();
			packet = new byte[iLength];

			packet[i++] = ModemPacket.START_ID;
			packet[i++] = ModemPacket.PROTOCOL_TYPE;
			packet[i++] = this.GetFunction();		
			packet[i++] = this.timeStamp;		
			
			//Data length
			String dataLengthString = this.GetDataSize().ToString().PadLeft(4, '0');
			for (int c=0; c < dataLengthString.Length; c++)
				packet[i++] = System.Text.Encoding.Default.GetBytes(dataLengthString.Substring(c, 1))[0];
	
			//Message Data
			Byte[] bkTemp = data.GetData();
			
			if (bkTemp != null)
			{
				foreach(byte b in bkTemp)
				{
					packet[i] = b;
					i++;
				}
			}

			// Reading CheckSum recomputes it from the current fields; for example, 42 is written
			// as the characters "042".
			string sCheckSum = this.CheckSum.ToString().PadLeft(3, '0');
			for (int c=0; c < sCheckSum.Length; c++)
				packet[i++] = System.Text.Encoding.Default.GetBytes(sCheckSum.Substring(c, 1))[0];
			// i now points at the last slot, because GetPacketSize counted the body and every
			// fixed field exactly.
			packet[i] = ModemPacket.STOP_ID;

			return packet;
		}

		#endregion
	}
}

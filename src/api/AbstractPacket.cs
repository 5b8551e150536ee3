/*
 * Base class for framed watch packets. It holds the address, function, time stamp, message body
 * and checksum, and leaves the byte layout to subclasses through GetPacket, GetPacketSize,
 * GetFunction and UpdateCheckSum. The static GetPackets splits a received byte stream into frames
 * bounded by the start and stop IDs, and trims the consumed bytes off the caller's buffer through
 * a ref parameter. The start and stop IDs are static fields, so every packet instance and every
 * GetPackets call share one pair of delimiters.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	///	AbstractPacket Class
	///	</summary>
	[GuidAttribute("6E801DE6-465D-4a88-AA28-5B21A7AA45B1"), 
	ClassInterface(ClassInterfaceType.AutoDual)]

	public abstract class AbstractPacket
	{
		#region Atributtes

		///	<summary>
		///	Packet start id.
		///	</summary>
		static byte startID = 0xFE; // If default values are modified, update startID and stopID
							 // properties documentation.

		///	<summary>
		///	Packet stop id.
		///	</summary>
		static byte stopID = 0xF0;

		/// 
		///	<summary>
		///	Watch identification address.
		///	</summary>
		protected int watchAddress;

		///	<summary>
		///	Indicates the function (message type).
		///	</summary>
		protected MessageType type;	

		///	<summary>
		///	Packet's date and time.
		///	</summary>
		protected byte timeStamp;

		///	<summary>
		///	Messages with all its attributes.
		///	</summary>
		protected AbstractMessage data;

		///	<summary>
		///	Packet's check sum.
		///	</summary>
		protected byte checkSum;

		#endregion

		#region Properties

		/// <summary>
		/// Writes the shared static field, so setting it on one packet changes the delimiter for
		/// all packets and for GetPackets; StopID works the same way.
		/// </summary>
		public byte StartID 
		{
			get 
			{
				return AbstractPacket.startID;;
			}
			set
			{
				AbstractPacket.startID = value;
			}
		}

		public byte StopID
		{
			get 
			{
				return AbstractPacket.stopID;
			}
			set
			{
				AbstractPacket.stopID = value;
			}
		}
				
		public MessageType Function 
		{
			get 
			{
				return this.type;;
			}
			set 
			{
				this.type = value;
			}					
		}
	
		public AbstractMessage Data 
		{
			get 
			{
				return this.data;
			}
			set 
			{
				if (value != null)
				{
					this.data = value;    
				}
				else
				{
					// Only this setter rejects null; the field itself stays null until a message
					// is assigned, which GetDataSize and isPacketValid allow for.
					throw new InvalidOperationException("Invalid Data parameter.");		
				}
			}	
		}
		
		///	<summary>
		///	Cacluate CheckSum out of the packet received.
		///	</summary>
		public byte CheckSum 
		{
			get 
			{
				// The checksum is recomputed on every read, so it always matches the current
				// fields; it has no setter.
				this.UpdateCheckSum(); 
				return this.checkSum;
			}
		}
		public int WatchAddress 
		{
			get
			{
				return this.watchAddress;
			}
			set 
			{
				this.watchAddress = value;
			}
		}

		public byte TimeStamp 
		{
			get
			{				
				return this.timeStamp;				
			}
			set
			{				
				this.timeStamp = value;				
			}
		}

		#endregion

		#region Methods

	
		public override string ToString()
		{
			// Renders the bytes from GetPacket as hyphen-separated hex pairs such as "FE-01-F0";
			// the base GetPacket throws, so this works only in subclasses that override it.
			return BitConverter.ToString(this.GetPacket());	
		}


		public abstract byte GetFunction();

		///	<summary>
		///	Update checkSum out of the packet received.
		///	</summary>
		protected abstract void UpdateCheckSum();

		public virtual byte[] GetPacket()
		{
			throw new InvalidOperationException();
		}

		protected abstract int GetPacketSize();

		public virtual bool isPacketValid()
		{
			if (data == null || data.GetData() == null)
			{
				return false;
			}			
			return true;
		}

		protected int GetDataSize()
		{
			// Returns zero when no message is attached, so size computations also work for packets
			// without a body.
			if (data != null)
			{
				return data.GetSize();			
			}
			return 0;					
		}

		/// <summary>
		/// Returns each complete frame in stream order. Bytes after the last consumed stop ID stay
		/// in data, so the caller can append later input to them. Example with FE/F0 as delimiters:
		/// {FE 01 F0 FE 02} yields {FE 01 F0} and leaves {FE 02}. Null or empty input throws
		/// ArgumentException.
		/// </summary>
		public static ArrayList GetPackets(ref byte[] data)
		{
			if (data == null || data.Length == 0)
			{			
				throw new ArgumentException();
			}

			ArrayList packetList = new ArrayList();
			while (data.Length != 0)
			{
				byte[] packet = ExtractFirstPacket(ref data);
				if (packet == null)
				{
					// No stop ID is left, so the remaining bytes are an incomplete frame and stay
					// in data.
					break;
				}
				packetList.Add(packet);
			}
			return packetList;	
		}
	
		private static byte[] ExtractFirstPacket(ref byte[] data)
		{
			if (data == null )
			{			
				throw new ArgumentException();
			}
			
			byte[] newData = null;
			int firstPacketIndex = -1;
			int	stopIDIndex = -1;
			int	firstStopIDIndex = -1;
			int i, j, k;

			// Repeats until a stop ID has a start ID somewhere before it. A stop ID with no start
			// before it is dropped, together with every byte up to it. Example: {01 F0 FE 02 F0}
			// first becomes {FE 02 F0}, and that is then returned as the frame.
			while (firstPacketIndex == -1)
			{
				stopIDIndex = Find(data, AbstractPacket.stopID);
				if (stopIDIndex == -1)
				{				
					return null;
				}
				
				firstStopIDIndex = stopIDIndex;
				// The scan runs down to index 0 without breaking, so it keeps the lowest start ID,
				// not the one nearest the stop; {FE 09 FE 01 F0} comes back as one five-byte
				// frame.
				for (i = firstStopIDIndex; i >= 0; i--)
				{
					if (data[i] == AbstractPacket.startID)
					{
						firstPacketIndex = i;
					}
				}			
				if (firstPacketIndex == -1)
				{				
					newData = new byte[data.Length - stopIDIndex - 1];
					for (j = stopIDIndex + 1, k = 0; j < data.Length; j++, k++)
					{
						newData[k] = data[j];
					}
					data = newData;
				}
			}

			byte[] packet = new byte[stopIDIndex - firstPacketIndex + 1];
			newData = new byte[data.Length - stopIDIndex - 1];
			
			// Bytes before the start ID go into neither array, so anything preceding a frame is
			// discarded along with it.
			for (i = 0, j= 0, k=0; i < data.Length; i++)
			{
				if (i >= firstPacketIndex && i <= stopIDIndex)
				{
					packet[k++] = data[i];
				}
				else if (i > stopIDIndex)
				{					
					newData[j++] = data[i];
				}
			}			
			data = newData;

			return packet;
		}

		/// <summary>
		/// Returns the index of the first byte equal to value, or -1 when there is none; an empty
		/// array also gives -1, because i ends equal to Length, which is 0.
		/// </summary>
		public static int Find(byte[] data, byte value)
		{
			if (data == null)
			{			
				throw new ArgumentException();
			}

			int i = 0;
			foreach(byte v in data)
			{
				if (v == value)
				{
					break;
				}
				i++;
			}
			if (i == data.Length)
			{
				i = -1;
			}
			return i;
		}

		public virtual byte[] GetSpecificFirstPacket(ref byte[] data, byte checkMessageNumber)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}

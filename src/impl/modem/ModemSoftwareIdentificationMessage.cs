/*
 * Builds the fixed 8-byte request for modem software identification and parses the reply into
 * protocol version, firmware version, modem identification, watch identification and watch model
 * strings. The reply is a run of fields, each with a two-character type, a two-character length
 * and that many content characters, all read one byte at a time through Encoding.Default. The
 * output constructor tags the message with the inquiry type. The input constructor fills the
 * properties, which stay null for any field the reply omits.
 */
using System;
using System.Text;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.modem
{
	/// <summary>
    /// Responsible to build and parse ModemSoftwareIdentificationMessage
	/// </summary>
	[Guid("8495EC60-36D6-4DD2-93BD-1EAA2DA3E794"),ClassInterface(ClassInterfaceType.AutoDual)]
	public class ModemSoftwareIdentificationMessage : AbstractMessage
	{

		public const int MESSAGE_SIZE = 8;

		#region StatusFieldType
		/// <summary>
		/// Values are the two-digit type codes read from each field header.
		/// </summary>
		enum StatusFieldType
		{
			ModemProtocolVersion = 10,
			ModemFirmwareVersion = 11,
			ModemIdentification = 20,
			WatchIdentification = 21,
			WatchModel = 30
		}
		#endregion

		private string _modemProtocolVersion;
		private string _modemFirmwareVersion;
		private string _modemIdentification;
		private string _watchIdentification;
		private string _watchModel;

		#region Properties

		public string ModemProtocolVersion
		{
			get { return _modemProtocolVersion; }
		}

		public string ModemFirmwareVersion
		{
			get { return _modemFirmwareVersion; }
		}

		public string ModemIdentification
		{
			get { return _modemIdentification; }
		}


		public string WatchIdentification
		{
			get { return _watchIdentification; }
		}

		public string WatchModel
		{
			get { return _watchModel; }
		}

		#endregion

		/// <summary>
		///  OutPut Constructor
		/// </summary>
		internal ModemSoftwareIdentificationMessage() : 
			base(MessageType.InquirySoftwareIdentification) 
		{

		}

		/// <summary>
		/// Input Constructor
		/// </summary>
		internal ModemSoftwareIdentificationMessage(byte[] data) 
		{
  
			StatusFieldType messageType;
			int messageLength;
			
			for (int i = 0; i < data.Length; i += messageLength)
			{
				// Non-digit header bytes make int.Parse throw FormatException. A type code with no
				// enum member still casts but matches no case, so its content is skipped by the
				// loop step alone.
				messageType = (StatusFieldType)int.Parse(
					Encoding.Default.GetString(new byte[]{data[i++]}) +
					Encoding.Default.GetString(new byte[]{data[i++]})
				);
				messageLength = int.Parse(
					Encoding.Default.GetString(new byte[]{data[i++]}) +
					Encoding.Default.GetString(new byte[]{data[i++]})
				);
				switch (messageType)
				{
					case StatusFieldType.ModemProtocolVersion :
					
						for (int index=1; index<=messageLength; index++)
						{
							// Appending to a null string yields just the appended text, so the
							// first character starts the value; a repeated field type appends to
							// the earlier value.
							_modemProtocolVersion += Encoding.Default.GetString(
								new byte[]{data[i++]}
							);
						}
						// Undoes the content advance so that the loop step, which adds
						// messageLength, lands right after this field. E.g. for bytes "2003ABC" i
						// goes to 4, then 7, back to 4, and the step makes it 7, with
						// ModemIdentification set to "ABC".
						i-=messageLength;
						break;

					case StatusFieldType.ModemFirmwareVersion :
						
						for (int index=1; index<=messageLength; index++)
						{
							_modemFirmwareVersion += Encoding.Default.GetString(
								new byte[]{data[i++]}
							);
						}
						i-=messageLength;
						break;

					case StatusFieldType.ModemIdentification :
						
						for (int index=1; index<=messageLength; index++)
						{
							_modemIdentification += Encoding.Default.GetString(
								new byte[]{data[i++]}
							);
						}
						i-=messageLength;
						break;

					case StatusFieldType.WatchIdentification :
						
						for (int index=1; index<=messageLength; index++)
						{
							_watchIdentification += Encoding.Default.GetString(
								new byte[]{data[i++]}
							);
						}
						i-=messageLength;
						break;

					case StatusFieldType.WatchModel :
						
						for (int index=1; index<=messageLength; index++)
						{
							_watchModel += Encoding.Default.GetString(
								new byte[]{data[i++]}
							);
						}
						i-=messageLength;
						break;
				}
			}
		}



		/// <summary>
		/// GetData
		/// </summary>
		/// <returns></returns>
		public override byte[] GetData()
		{			
            byte[] data = new byte[GetSize()];

			// Each of the eight characters becomes one byte, exactly filling the buffer sized by
			// MESSAGE_SIZE.
			string aux = "10040100";
			for (int i=0; i<aux.Length; i++)
			{
				data[i] = Encoding.Default.GetBytes(aux.Substring(i,1))[0];
			}
			return data;
		}
		
		/// <summary>
		/// GetSize
		/// </summary>
		/// <returns></returns>
		public override int GetSize()
		{
			return MESSAGE_SIZE;
		}
	  }
  }

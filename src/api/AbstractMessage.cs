using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// Payload of a packet: a request lays out its fields in GetData, a reply parses its bytes in
	/// its constructor.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class AbstractMessage
	{
		#region Attributes

		/// <summary>
		/// Generic type of the message, as the packet carrying it names it.
		/// </summary>
		protected MessageType messageType;

		/// <summary>
		/// Payload length of the messages whose size depends on their content.
		/// </summary>
		protected int LenghtMessage;

		#endregion

		#region Constructors

		public AbstractMessage()
		{
		}

		public AbstractMessage(MessageType type)
		{
			this.messageType = type;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Payload bytes sent to the watch; replies that are only received have none.
		/// </summary>
		public virtual byte[] GetData()
		{
			return null;
		}

		public virtual int GetSize()
		{
			byte[] data = GetData();
			return data == null ? 0 : data.Length;
		}

		#endregion
	}
}

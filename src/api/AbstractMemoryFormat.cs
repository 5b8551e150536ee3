using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// Memory format message: carries a business.MemoryFormat, either parsed from the watch's
	/// reply or set to be sent.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class AbstractMemoryFormat : AbstractMessage
	{
		#region Attributes

		protected business.MemoryFormat _memoryFormat;

		#endregion

		#region Constructors

		public AbstractMemoryFormat()
		{
		}

		public AbstractMemoryFormat(MessageType type)
			: base(type)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The memory format read from the watch, or the one to send.
		/// </summary>
		public business.MemoryFormat MemoryFormat
		{
			get { return _memoryFormat; }
			set { _memoryFormat = value; }
		}

		#endregion
	}
}

/*
 * Message without a body, created with the ConfigureCard type. GetData returns null, and GetSize
 * returns a field that is never assigned, which is 0.
 */
using org.pelravio.brividex.watchComm.api; 
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    internal class GenericEmptyMessage : AbstractMessage
	{
		public GenericEmptyMessage() : base(MessageType.ConfigureCard)
		{
		}
		private int GENERIC_EMPTY_MESSAGE_SIZE;
		
		public override byte[] GetData()
		{
			return null;
		}
		public override int GetSize()
		{
			return GENERIC_EMPTY_MESSAGE_SIZE;
		}
	}
}

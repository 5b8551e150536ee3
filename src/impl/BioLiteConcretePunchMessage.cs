using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
	/// <summary>
	///	BioLiteGenericPunchMessage Class
	/// </summary>
	internal class BioLiteConcretePunchMessage : AbstractPunchMessage
	{
		// <remarks>
		// Message Size
		// </remarks>
		public const uint GENERIC_PUNCH_MESSAGE_SIZE = 14;

		/// <summary>
		///	BioLiteConcretePunchMessage Constructor. 
		/// </summary>
		public BioLiteConcretePunchMessage() : base()
		{
		}

		/// <summary>
		/// Returns null, so this message carries no payload bytes.
		/// </summary>
		public override byte[] GetData()
		{
			return null;
		}
	}
}

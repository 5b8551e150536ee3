/*
 * Declares a BioLite-specific status type that adds nothing to AbstractCHstatus beyond an empty
 * constructor.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.biolite
{
	/// <summary>
	/// BioLite status
	/// </summary>
	public class BioLiteStatus : AbstractCHstatus
	{
		public BioLiteStatus()
		{
		}
	}
}

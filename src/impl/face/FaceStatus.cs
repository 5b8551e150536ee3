using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.face
{
	/// <summary>
	/// Face status
	/// </summary>
	public class FaceStatus : AbstractCHstatus
	{
		/// <summary>
		/// Holds no state of its own; FaceProtocol.GetFaceStatus fills the AbstractCHstatus
		/// members.
		/// </summary>
		public FaceStatus()
		{
		}
	}
}

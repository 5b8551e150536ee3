using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// Card list message: sends one card to the watch; each protocol lays it out in GetData.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class AbstractCardList : AbstractMessage
	{
		#region Attributes

		private Card _card;

		#endregion

		#region Constructors

		public AbstractCardList()
			: base(MessageType.CardList)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The card to send.
		/// </summary>
		public Card Card
		{
			get { return _card; }
			set { _card = value; }
		}

		#endregion
	}
}

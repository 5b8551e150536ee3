/*
 * Builds the ConfigureCard message, whose payload is the Formato string sent as one ASCII byte per
 * character. The constructor's lengths, direction and checking flag are only stored and shown by
 * ToString. GetData and GetSize read Formato alone, so Formato must be set before either is
 * called.
 */
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
	internal class GenericSetConfigureCard : AbstractMessage
	{
		/// <summary>
		/// Not a fixed constant: GetSize and GetData both recompute it from Formato's length.
		/// </summary>
		private int GENERIC_SET_CONFIGURE_CARD_SIZE;

		private int idLenghtMaximum;
		private int idLenghtMinimum;
		private bool hasChecking;
		private bool way;
		private string formato;

		public int IdLenghtMinimum
		{
			get
			{
				return idLenghtMinimum;
			}
			set
			{
				this.idLenghtMinimum = value;
			}
		}

		public int IdLenghtMaximum
		{
			get
			{
				return idLenghtMaximum;
			}
			set
			{
				this.idLenghtMaximum = value;
			}
		}


		public bool HasChecking
		{
			get
			{
				return hasChecking;
			}
			set
			{
				this.hasChecking = value;
			}
		}
		public bool Way
		{
			get
			{
				return way;
			}
			set
			{
				this.way = value;
			}
		}
		public string Formato
		{
			get
			{
				return formato;
			}
			set
			{
				this.formato = value;
			}
		}

		public GenericSetConfigureCard(
			int idLenghtMinimum, int idLenghtMaximum, bool way, bool hasChecking
			)
			: base(MessageType.ConfigureCard)
		{
			this.idLenghtMinimum = idLenghtMinimum;
			this.idLenghtMaximum = idLenghtMaximum;
			this.way = way;
			this.hasChecking = hasChecking;
		}

		public GenericSetConfigureCard()
			: base(MessageType.ConfigureCard)
		{
		}

		public override string ToString()
		{
			string ret = "Configurantion Card";
			ret += "\nId Lenght Minimum the Card: " + this.idLenghtMinimum.ToString();
			ret += "\nId Lenght Maximum the Card: " + this.idLenghtMaximum.ToString();
			ret += "\nHas Checking: " + this.hasChecking.ToString();
			ret += "\nWay Checking: " + this.way.ToString();
			return ret;
		}

		public override byte[] GetData()
		{
			// A null Formato throws here. An empty one yields an empty payload and a size of zero.
			byte[] ret = new byte[formato.Length];

			for (int idx = 0; formato.Length > idx; idx++)
			{
				// Each one-character substring is encoded on its own, so "AB" gives 0x41 then
				// 0x42. A non-ASCII character becomes the encoder's replacement byte '?'.
				ret[idx] = System.Text.Encoding.ASCII.GetBytes(this.Formato.Substring(idx, 1))[0];
			}
			GENERIC_SET_CONFIGURE_CARD_SIZE = formato.Length;

			return ret;
		}

		public override int GetSize()
		{
			GENERIC_SET_CONFIGURE_CARD_SIZE = formato.Length;
			return GENERIC_SET_CONFIGURE_CARD_SIZE;
		}

	}
}

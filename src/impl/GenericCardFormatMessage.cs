/*
 * Receive-only message holding a card format string decoded from a payload; GetData throws, so it
 * cannot be sent.
 */
using System;
using System.Text; 

using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
	/// <summary>
	/// Messages with Card Format String.
	/// </summary>
	public class GenericCardFormatMessage : AbstractMessage
	{		

		private String _cardFormat;

		/// <summary>
		/// Leaves CardFormat null until the property is set.
		/// </summary>
		public GenericCardFormatMessage()
		{			
		}
		
		public String CardFormat
		{
			get
			{
				return _cardFormat;
			}	
			set
			{
				this._cardFormat = value;
			}
		}
		
		public GenericCardFormatMessage(Byte[] data)
		{
			if (data == null)
			{
				throw new NotSupportedException();		
			}
			ASCIIEncoding ascii = new ASCIIEncoding();
			// ASCIIEncoding turns every byte above 0x7F into '?', so the string has as many
			// characters as the input has bytes.
			_cardFormat = ascii.GetString(data);			
		}

		public override Byte[] GetData()
		{
			throw new NotImplementedException() ;
		}
	}
}

/*
 * Base for punch messages. Both constructors fix the message type to Punch, and the class holds a
 * punch id, a date and a watch event code, leaving the byte encoding to subclasses.
 */
using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.api
{
	[GuidAttribute("55D3F1F1-403F-48b2-9522-DB1B4983C3B8"), 
	ClassInterface(ClassInterfaceType.AutoDual)]

	public abstract class AbstractPunchMessage : AbstractMessage
	{
		#region Attributes

		private ulong id;
		private DateTime date;
		private uint watchEvent ;

		#endregion

		#region Constructors

		public AbstractPunchMessage(ulong id, DateTime date, uint watchEvent) : base(MessageType.Punch)
		{
			this.id = id;
			this.date = date;
			this.watchEvent = watchEvent;
		}
		/// <summary>
		/// Defaults are id 0, event 0 and the current local time as the date.
		/// </summary>
		public AbstractPunchMessage() : base(MessageType.Punch)
		{
			id = 0;
			date = DateTime.Now;
			watchEvent = 0;
		}

		#endregion

		#region Properties

		public ulong ID 
		{
			get
			{
				return this.id;
			}
			set 
			{
				this.id = value;
			}
		}

		public DateTime Date 
		{
			get
			{
				return this.date;
			}
			set 
			{
				this.date = value;
			}
		}	

		public uint WatchEvent 
		{
			get
			{
				return this.watchEvent ;
			}
			set 
			{
				this.watchEvent = value;
			}
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Produces multi-line text with one labelled line per field; the date uses the current
		/// culture's default DateTime format.
		/// </summary>
		public override string ToString()
		{
			string message = "Punch Message"; 
			message = message + "\nPunch ID: " + id;
			message = message + "\nDate: " + date.ToString();
			message = message + "\nWatch Event: " + watchEvent;
			return message;
		}
		#endregion
	}
}

using System;
using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.api
{
	/// <summary>
	/// Journey working message: encodes a business.JourneyWorking for the watch. Each kind of
	/// journey has its own encoder, chosen by CreatJourneyWorking.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public abstract class AbstractJourneyWorking : AbstractMessage
	{
		#region Attributes

		protected business.JourneyWorking working;

		#endregion

		#region Constructors

		public AbstractJourneyWorking()
			: base(MessageType.JourneyWorking)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// The journey being encoded.
		/// </summary>
		public business.JourneyWorking Working
		{
			get { return working; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the encoder for the journey's class: impl.MonthlyJourneyWorking for a
		/// business.MonthlyJourneyWorking, impl.PeriodicJourneyWorking for a
		/// business.PeriodicJourneyWorking, and impl.WeeklyJourneyWorking for a weekly one.
		/// </summary>
		public static AbstractJourneyWorking CreatJourneyWorking(business.JourneyWorking journeyWorking)
		{
			if (journeyWorking is business.MonthlyJourneyWorking)
			{
				return new impl.MonthlyJourneyWorking(journeyWorking);
			}
			if (journeyWorking is business.PeriodicJourneyWorking)
			{
				return new impl.PeriodicJourneyWorking(journeyWorking);
			}
			return new impl.WeeklyJourneyWorking(journeyWorking);
		}

		#endregion
	}
}

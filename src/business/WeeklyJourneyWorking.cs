/*
 * Holds a weekly work schedule as one short value for each day of the week plus one for holidays,
 * all read and written through plain properties with no checks. The constructor marks the instance
 * as weekly through the inherited TypeWorking property.
 */
using System;
using System.Runtime.InteropServices;

using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.business
{
	/// <summary>
	/// Summary description for WeeklyJourneyWorking.
	/// </summary>
	[Guid("178117DF-1E72-4a5a-8F5F-8515F8A6CF64"),ClassInterface(ClassInterfaceType.AutoDual)]
	public class WeeklyJourneyWorking: JourneyWorking
	{
        /// <summary>
        /// The class places no range or meaning on these values, and each stays zero until its
        /// property is set.
        /// </summary>
        private short sunday;
        private short monday;
        private short tuesday;
        private short wednesday;
        private short thursday;
        private short friday;
        private short saturday;
        private short holiday;

        /// <summary>
        /// Constructor
        /// </summary>
        public WeeklyJourneyWorking()
        {
            // Set here so every instance reports the weekly kind from creation, before any day
            // value is assigned.
            TypeWorking = TypeWorking.Weekly; 
        }
        #region Properties
        /// <summary>
        /// Sunday
        /// </summary>
        public short Sunday
        {
            // Setters store the value as given, so negative or large shorts are kept unchanged.
            get{ return sunday; }
            set{ sunday = value; }
        }
        /// <summary>
        /// Monday
        /// </summary>
        public short Monday
        {
            get{ return monday; }
            set{ monday = value; }
        }
        /// <summary>
        /// Tuesday
        /// </summary>
        public short Tuesday
        {
            get{ return tuesday; }
            set{ tuesday = value; }
        }
        /// <summary>
        /// Wednesday
        /// </summary>
        public short Wednesday
        {
            get{ return wednesday; }
            set{ wednesday = value; }
        }
        /// <summary>
        /// Thursday
        /// </summary>
        public short Thursday
        {
            get{ return thursday; }
            set{ thursday = value; }
        }
      
        /// <summary>
        /// Friday
        /// </summary>
        public short Friday
        {
            get{ return friday; }
            set{ friday = value; }
        }
      
        /// <summary>
        /// Saturday
        /// </summary>
        public short Saturday
        {
            get{ return saturday; }
            set{ saturday = value; }
        }
      
        /// <summary>
        /// Holiday
        /// </summary>
        public short Holiday
        {
            // Holiday is stored on its own and is not derived from any weekday value.
            get{ return holiday; }
            set{ holiday = value; }
        }
        #endregion

	}
}

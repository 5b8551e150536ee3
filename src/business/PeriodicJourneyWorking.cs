using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Periodic journey: an id, a start date and a cycle of shifts repeated from that date.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PeriodicJourneyWorking : JourneyWorking
    {
        private short id;
        private DateTime dataInicio;
        private List<short> turno = new List<short>();

        /// <summary>
        /// Constructor
        /// </summary>
        public PeriodicJourneyWorking()
        {
            TypeWorking = TypeWorking.Periodic;
        }

        #region Properties
        /// <summary>
        /// Journey id, sent as 2 BCD bytes (0 to 9999).
        /// </summary>
        public short Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Date the cycle starts.
        /// </summary>
        public DateTime DataInicio
        {
            get { return dataInicio; }
            set { dataInicio = value; }
        }

        /// <summary>
        /// The shifts of the cycle, in order; the encoder accepts 2 to 60 of them.
        /// </summary>
        public List<short> Turno
        {
            get { return turno; }
            set { turno = value; }
        }
        #endregion
    }
}

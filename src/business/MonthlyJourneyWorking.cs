using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Monthly journey: an id and 32 shift entries.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MonthlyJourneyWorking : JourneyWorking
    {
        private short id;
        private short[] turno = new short[32];

        /// <summary>
        /// Constructor
        /// </summary>
        public MonthlyJourneyWorking()
        {
            TypeWorking = TypeWorking.Monthly;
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
        /// The 32 shift entries, each sent as 2 BCD bytes (0 to 9999). The encoder reads entries
        /// 0 to 31, so a shorter array makes it throw.
        /// </summary>
        public short[] Turno
        {
            get { return turno; }
            set { turno = value; }
        }
        #endregion
    }
}

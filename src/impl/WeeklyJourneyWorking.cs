using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Weekly journey, laid out as the monthly one without an id: the type byte, then the shifts
    /// of Sunday to Saturday and of holidays, two BCD bytes each; 17 bytes.
    /// </summary>
    class WeeklyJourneyWorking : AbstractJourneyWorking
    {
        public WeeklyJourneyWorking(org.pelravio.brividex.watchComm.business.JourneyWorking Work)
        {
            this.working = Work;
            this.LenghtMessage = 1 + 8 * 2;
        }

        public override int GetSize()
        {
            return LenghtMessage;
        }

        public override byte[] GetData()
        {
            byte[] byData = new byte[LenghtMessage];
            org.pelravio.brividex.watchComm.business.WeeklyJourneyWorking week = (org.pelravio.brividex.watchComm.business.WeeklyJourneyWorking)this.working;
            short[] shifts = { week.Sunday, week.Monday, week.Tuesday, week.Wednesday, week.Thursday, week.Friday, week.Saturday, week.Holiday };

            byData[0] = (byte)Working.TypeWorking;
            for (int i = 0; i < shifts.Length; i++)
            {
                // Shift i is right-aligned to end at byte 2 + 2*i.
                byte[] bid = Util.Int64ToBCD(shifts[i]);
                Array.Reverse(bid);
                Array.Copy(bid, 0, byData, 3 + 2 * i - bid.Length, bid.Length);
            }
            return byData;
        }
    }
}

/*
 * Serializes a monthly working-journey definition from the business layer into a fixed 67-byte
 * message. The message holds a BCD ID, a one-byte working type, then 32 two-byte BCD shift values.
 * The constructor only stores the business object and sets the length. GetData reads the object
 * again on every call, casting it to the business-layer MonthlyJourneyWorking, so passing another
 * JourneyWorking subtype makes GetData throw InvalidCastException. Every numeric value takes the
 * same path: convert with Util.Int64ToBCD, reverse the bytes, and right-align them in a slot.
 */
using System;
using org.pelravio.brividex.watchComm.business;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{  
    /// <summary>
    /// Shares its name with the business-layer class it serializes, which is why every reference to
    /// that class is fully qualified.
    /// </summary>
    class MonthlyJourneyWorking : AbstractJourneyWorking
    {
        public MonthlyJourneyWorking(org.pelravio.brividex.watchComm.business.JourneyWorking Work)
        {
            this.working = Work;
            // Two bytes of ID, one byte of type and 32 slots of 2 bytes make 67. GetData writes
            // exactly offsets 0 through 66, so changing the slot count means changing both this
            // sum and every copy offset below.
            this.LenghtMessage = 1 + 2 + 32 * 2;
        }
        
        /// <summary>
        /// Reports the fixed length set in the constructor, which matches the array GetData
        /// returns.
        /// </summary>
        public override int GetSize()
        {
            return LenghtMessage;
        }

        public override byte[] GetData()
        {
            // A new zeroed buffer on each call, so any byte not covered by a BCD value stays 0.
            byte[] byData = new byte[LenghtMessage];

            byte[] bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Id);
            Array.Reverse(bid);
            // Right-aligns the ID in bytes 0 and 1. A one-byte BCD result goes to offset 1 and
            // leaves byte 0 zero. A result longer than two bytes gives a negative offset, and
            // Array.Copy throws.
            Array.Copy(bid, 0, byData, 2 - bid.Length, bid.Length);

            // Byte 2 holds the working type, between the ID and the first shift slot.
            byData[2] = (byte)Working.TypeWorking;

            // Shift slot i ends just before offset 5 + 2*i. Turno[0] fills bytes 3-4, Turno[1]
            // fills bytes 5-6, and so on, with the end offset growing by 2 in each block below.
            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[0]);
            Array.Reverse(bid);
            // Like the ID, a one-byte BCD result lands at offset 4 and leaves byte 3 zero, while
            // two bytes fill offsets 3 and 4.
            Array.Copy(bid, 0, byData, 5 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[1]);
            Array.Reverse(bid);
            // Turno is read at every index from 0 to 31, so it must supply 32 values.
            Array.Copy(bid, 0, byData, 7 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[2]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 9 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[3]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 11 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[4]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 13 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[5]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 15 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[6]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 17 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[7]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 19 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[8]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 21 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[9]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 23 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[10]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 25 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[11]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 27 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[12]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 29 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[13]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 31 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[14]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 33 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[15]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 35 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[16]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 37 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[17]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 39 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[18]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 41 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[19]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 43 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[20]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 45 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[21]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 47 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[22]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 49 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[23]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 51 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[24]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 53 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[25]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 55 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[26]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 57 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[27]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 59 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[28]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 61 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[29]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 63 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[30]);
            Array.Reverse(bid);
            Array.Copy(bid, 0, byData, 65 - bid.Length, bid.Length);

            bid = Util.Int64ToBCD(((org.pelravio.brividex.watchComm.business.MonthlyJourneyWorking)this.working).Turno[31]);
            Array.Reverse(bid);
            // The last slot ends at 67, exactly LenghtMessage, so no byte of the buffer is left
            // past it.
            Array.Copy(bid, 0, byData, 67 - bid.Length, bid.Length);


            // A fresh array is built on each call and not cached, so a caller may change it
            // without affecting later calls.
            return byData;
        }      
    }
}

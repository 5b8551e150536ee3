/*
 * Decodes a seven-byte event record from a PrintPoint device into a date-time and an event type.
 * The internal constructor reads day, month, year, hour, minute and second in that order, one BCD
 * byte each, then one BCD byte for the type. The fields are read-only afterwards, and GetData
 * refuses to serialize. ToString formats both fields for display.
 */
using System;
using org.pelravio.brividex.watchComm.api;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("945563DD-F996-4F96-9185-F95A8A60179A")]
    public class PrintPointEvent : AbstractMessage
    {
        private DateTime _eventDateTime;
        private PrintPointEventType _eventType;

        public DateTime EventDateTime
        {
            get { return _eventDateTime; }
        }
        public PrintPointEventType EventType
        {
            get { return _eventType; }
        }

        internal PrintPointEvent(byte[] data)
        {
            int index = 0;
            int day, month, year, hour, minute, second;
            // Turning the decoded number into text and parsing it back gives the same value as the
            // direct cast used for the year.
            day = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
            month = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
            // The year is 2000 plus the BCD value, so a BCD 25 becomes 2025 and a BCD 05 becomes 2005.
            year = 2000 + (int)Util.BCDtoInt32(new byte[] { data[index++] });
            hour = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
            minute = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
            second = int.Parse(Util.BCDtoInt32(new byte[] { data[index++] }).ToString());
            // DateTime's constructor throws ArgumentOutOfRangeException if the decoded parts do
            // not form a real date, such as month 13 or day 31 in April.
            _eventDateTime = new DateTime(year, month, day, hour, minute, second);

            // A number with no named PrintPointEventType member is still accepted and prints as
            // the bare number.
            _eventType = (PrintPointEventType)Util.BCDtoInt32(new byte[] {data[index++] });
        }
        public override string ToString()
        {
            string message = "Print Point Event";
            message += "\nDate Time: " + _eventDateTime.ToLongDateString() + " - " + _eventDateTime.ToLongTimeString();
            message += "\nEvent Type: " + _eventType.ToString(); 
            return message;
        }
        public override byte[] GetData()
        {	
            throw new NotSupportedException();
        }
    }
}

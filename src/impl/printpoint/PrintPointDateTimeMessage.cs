/*
 * Builds the seven-byte set-date message, tagged MessageType.SetDateAndDST by the base
 * constructor. It carries day, month, a two-byte year, hour, minute and second, each in BCD. The
 * parameterless constructor leaves Date at DateTime.MinValue until Date is assigned.
 */
using System;
using zkemkeeper;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointDateTimeMessage : AbstractMessage
    {
        public const int DATE_TIME_MESSAGE_SIZE = 7;

        private DateTime _date;
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public PrintPointDateTimeMessage(DateTime date) : base(MessageType.SetDateAndDST)
        {
            _date = date;
        }

        public PrintPointDateTimeMessage() : base(MessageType.SetDateAndDST)
        {
            // nao implementado, apenas para facilitar
        }

        public override String ToString()
        {
            // Diagnostic text only; the date is formatted with the current culture's default
            // pattern.
            String str = "Date Time Message";
            str += "\nDate and Time: " + _date.ToString();
            return str;
        }

        public override byte[] GetData()
        {
            byte[] buffer = new byte[DATE_TIME_MESSAGE_SIZE];
            buffer[0] = Util.Int64ToBCD(this.Date.Day)[0];
            buffer[1] = Util.Int64ToBCD(this.Date.Month)[0];
            // The year has four digits, so it takes two bytes of its BCD encoding, written as
            // index [1] then index [0]. Every other field takes only index [0].
            buffer[2] = Util.Int64ToBCD(this.Date.Year)[1];
            buffer[3] = Util.Int64ToBCD(this.Date.Year)[0];
            buffer[4] = Util.Int64ToBCD(this.Date.Hour)[0];
            buffer[5] = Util.Int64ToBCD(this.Date.Minute)[0];
            buffer[6] = Util.Int64ToBCD(this.Date.Second)[0];
            return (buffer);
        }

        public override int GetSize()
        {
            return DATE_TIME_MESSAGE_SIZE;
        }
    }
}

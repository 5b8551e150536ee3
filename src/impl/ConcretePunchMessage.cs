/*
 * Parses a fixed 14-byte punch record from the watch into the inherited ID, Date and WatchEvent
 * values. No outgoing bytes are produced for this message.
 */
using System;
using org.pelravio.brividex.watchComm.api;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Mensagem de batida
    /// </summary>
    public class ConcretePunchMessage : AbstractPunchMessage
    {
        /// <summary>
        /// Tamanho da batida
        /// </summary>
        public const UInt32 GENERIC_PUNCH_MESSAGE_SIZE = 14;     

        public ConcretePunchMessage()
            : base()
        {

        }

        /// <summary>
        /// A null input, or any length other than 14, throws InvalidOperationException before any
        /// field is set.
        /// </summary>
        public ConcretePunchMessage(byte[] data)
        {
            if ((data == null) || (data.Length != GENERIC_PUNCH_MESSAGE_SIZE))
                throw new InvalidOperationException("Invalid or null message");

            byte[] idBCD = new byte[8];

            // Bytes 0 to 7 are copied and reversed before Util.BCDtoInt64, so byte 7 of the record
            // is passed in first.
            Array.Copy(data, idBCD, 8);
            Array.Reverse(idBCD);            //dá um reserve na Array

            ID = Util.BCDtoInt64(idBCD);

            byte[] yearBCD = { 0x00 };
            byte[] monthBCD = { 0x00 };
            byte[] dayBCD = { 0x00 };
            byte[] hourBCD = { 0x00 };
            byte[] minuteBCD = { 0x00 };

            // The date bytes are not in reading order: byte 8 is the day, 9 the month, 10 a year
            // added to 2000, 11 the hour and 12 the minute. Seconds are always zero.
            yearBCD[0] = data[10];
            monthBCD[0] = data[9];
            dayBCD[0] = data[8];
            hourBCD[0] = data[11];
            minuteBCD[0] = data[12];

             // Values that form no real date, such as month 13 or day 31 in April, make the
             // DateTime constructor throw ArgumentOutOfRangeException.
             Date = new DateTime( (Int32)Util.BCDtoInt32(yearBCD)+2000,(Int32)Util.BCDtoInt32(monthBCD),
                 (Int32)Util.BCDtoInt32(dayBCD),(Int32)Util.BCDtoInt32(hourBCD),(Int32)Util.BCDtoInt32(minuteBCD),0);

             byte[] eventBCD = { 0x00 };
             eventBCD[0] = data[13];
             WatchEvent = (byte)Util.BCDtoInt32(eventBCD);
        }

        /// <summary>
        /// Não existe mensage de batida enviada pelo PC, metodo somente obrigatorio!
        /// </summary>
        /// <returns></returns>
        public override byte[] GetData()
        {            
             return null;
        }
    }
}

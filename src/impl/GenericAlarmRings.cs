using System;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Six-byte payload for one alarm: id, time (HHmm) in two BCD bytes high byte first,
    /// duration, alarm type, and one byte of ring days from Sunday (high bit) to Saturday, then
    /// holidays (low bit).
    /// </summary>
    internal class GenericAlarmRings : AbstractMessage
    {
        public const int GENERIC_ALARM_RINGS_SIZE = 6;

        private AlarmRings alarms;

        public AlarmRings Alarms
        {
            get { return alarms; }
            set { alarms = value; }
        }

        public GenericAlarmRings()
            : base(MessageType.AlarmRings)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_ALARM_RINGS_SIZE];

            data[0] = Util.Int64ToBCD(alarms.Id)[0];

            // TimeAlarm holds the time without its colon, so "08:30" gives 08 30.
            byte[] time = Util.Int64ToBCD(Convert.ToInt64(alarms.TimeAlarm));
            Array.Reverse(time);
            Array.Copy(time, 0, data, 3 - time.Length, time.Length);

            data[3] = Util.Int64ToBCD(alarms.Duration)[0];
            data[4] = (byte)alarms.TypeRing;
            data[5] = Util.SwitchBits(
                alarms.RingSunday == AlarmRings.TypeRinging.Ring,
                alarms.RingMonday == AlarmRings.TypeRinging.Ring,
                alarms.RingTuesday == AlarmRings.TypeRinging.Ring,
                alarms.RingWednesday == AlarmRings.TypeRinging.Ring,
                alarms.RingThursday == AlarmRings.TypeRinging.Ring,
                alarms.RingFriday == AlarmRings.TypeRinging.Ring,
                alarms.RingSaturday == AlarmRings.TypeRinging.Ring,
                alarms.RingHoliday == AlarmRings.TypeRinging.Ring);

            return data;
        }

        public override int GetSize()
        {
            return GENERIC_ALARM_RINGS_SIZE;
        }
    }
}

/*
 * Records one clock-setting event as two DateTime values, the time before the change and the time
 * that was set, plus the NSR from the MRPRecord base. ToString formats them as labelled text
 * lines. The constructor is internal, so instances are created only inside this assembly.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("80F74117-796D-4d6b-9FF1-CE5B8C6CCF7A")]
    public class MRPRecord_SettingRealTimeClock : MRPRecord
    {
        private DateTime _dateTimeBeforeSetting;
        /// <summary>
        /// Both values stay DateTime.MinValue until a setter runs, and they are then printed as
        /// that value.
        /// </summary>
        private DateTime _dateTimeSetting;

        public DateTime DateTimeBeforeSetting
        {
            get { return _dateTimeBeforeSetting; }
            set { _dateTimeBeforeSetting = value; }
        }
        public DateTime DateTimeSetting
        {
            get { return _dateTimeSetting; }
            set { _dateTimeSetting = value; }
        }

        internal MRPRecord_SettingRealTimeClock()
            : base()
        {
        }
        public override string ToString()
        {
            string message = "MRP Record - Setting RealTime Clock";
            message += "\nNSR: " + NSR;
            message += "\nDate Time Before Setting: " + _dateTimeBeforeSetting.ToShortDateString() + " " + _dateTimeBeforeSetting.ToShortTimeString();
            message += "\nDate Time Setting: " + _dateTimeSetting.ToShortDateString() + " " + _dateTimeSetting.ToShortTimeString(); 
            return message;
        }
    }
}

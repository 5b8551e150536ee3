/*
 * Carries a holiday as a day byte and a month byte, with no year, exposed to COM through an
 * auto-dual interface with a fixed GUID; neither value is range-checked.
 */
using System;
using System.Runtime.InteropServices;
using zkemkeeper;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("9064A618-FC6D-4d50-8C10-AC131CF2B320")]
    public class Holiday
    {
        private byte _Day;
        public byte Day
        {
            get { return _Day; }
            set { _Day = value; }
        }

        private byte _Month;
        public byte Month
        {
            get { return _Month; }
            set { _Month = value; }
        }
    }
}

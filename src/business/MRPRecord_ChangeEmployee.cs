using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// An MRP record for an employee change. The constructor is internal, so only this library
    /// creates instances.
    /// </summary>
    [Guid("A9E7FE2F-1D4F-4afd-AC2D-E1958FD3BEF4")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord_ChangeEmployee : MRPRecord
    {
        // The date and time recording of the registry in the MRP.
        private DateTime _dateTimeRecordingRegistry;

        // The kind of changed that will be done in the system.
        private ChangeEmployeeType _changeEmployeeType;

        // The employee unique code.
        private string _pis;

        // The employee name (not mandatory).
        private string _name;

        // The Property get & set of the dateTimeRecordingRegistry atribute
        public DateTime DateTimeRecordingRegistry
        {
            // This is when the MRP recorded the entry, not when the object was built.
            get { return _dateTimeRecordingRegistry; }
            set { _dateTimeRecordingRegistry = value; }
        }

        // The Property get & set of the changeEmployeeType atribute
        public ChangeEmployeeType ChangeEmployeeType
        {
            get { return _changeEmployeeType; }
            set { _changeEmployeeType = value; }
        }

        // The Property get & set of the pis atribute
        public string Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }

        // The Property get & set of the name atribute
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal MRPRecord_ChangeEmployee()
        {
        }

        /// <summary>
        /// The string representation of the current object.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            // Gives a readable dump, one field per line. The date uses the short date and time of
            // the current culture, so the seconds are dropped.
            string desc = "MRP Record - Change Employee";

            desc = desc + "\nNSR: " + NSR;
            desc = desc + "\nDate Time Recording Registry: " + _dateTimeRecordingRegistry.ToShortDateString() + " " + _dateTimeRecordingRegistry.ToShortTimeString();
            desc = desc + "\nChange Employee Type: " + _changeEmployeeType.ToString();
            desc = desc + "\nPIS: " + _pis;
            desc = desc + "\nName: " + _name;
            return desc;
        }
    }
}

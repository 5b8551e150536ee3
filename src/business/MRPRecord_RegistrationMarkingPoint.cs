/*
 * Holds one registration-of-marking-point record: a date-time and a Pis string, added to the NSR
 * kept by the MRPRecord base. ToString renders all three as labelled text lines. The constructor
 * is internal, so only code in this assembly can create instances.
 */
using System;
using org.pelravio.brividex.watchComm.impl.printpoint;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("70A4AE95-F503-4911-B94F-3B2EED132B1F")]
    public class MRPRecord_RegistrationMarkingPoint : MRPRecord
    {
        private DateTime _dateTimeMarkingPoint;
        private string _pis;
        
        public DateTime DateTimeMarkingPoint
        {
            get { return _dateTimeMarkingPoint; }
            set { _dateTimeMarkingPoint = value; }
        }
        public string Pis
        {
            get { return _pis; }
            set { _pis = value; }
        }
        internal MRPRecord_RegistrationMarkingPoint()
        {
        }
        public override string ToString()
        {
            string message = "MRP Record - Registration Marking Point";
            message += "\nNSR: " + NSR;
            // Both parts follow the current culture's short date and short time patterns.
            message += "\nDateTime Marking Point: " + _dateTimeMarkingPoint.ToShortDateString() + " " + DateTimeMarkingPoint.ToShortTimeString();
            message += "\nPIS: " + Pis;
            return message;
        }
    }
}

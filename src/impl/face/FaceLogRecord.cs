using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.impl.face
{
    /// <summary>
    /// One marking read from a face terminal's log: the enroll number and the date and time of
    /// the marking.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("47224CCF-73A3-474C-968A-026187BEE632")]
    public class FaceLogRecord
    {
        private string _employeeId;
        public string EmployeeId
        {
            get { return _employeeId; }
            set { _employeeId = value; }
        }

        private DateTime _dateTimeMarkingPoint;
        public DateTime DateTimeMarkingPoint
        {
            get { return _dateTimeMarkingPoint; }
            set { _dateTimeMarkingPoint = value; }
        }
    }
}

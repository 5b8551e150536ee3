/*
 * Holds one employee's identifier, name, password, credential and master flag as a plain data
 * object, exposed to COM through an auto-dual class interface with a fixed GUID. Name and Password
 * turn null into an empty string when assigned, so once set they never read back as null.
 * Credential keeps whatever it is given, including null.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D9065E15-E643-4AAF-BECB-EA307B5EF536")]
    public class FaceEmployee
    {
        private int _employeeID;
        public int EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value; }
        }

        protected String _name;
        public String Name
        {
            get { return _name; }
            set { _name = value == null ? "" : value; }
        }

        protected String _password;
        public String Password
        {
            get { return _password; }
            set { _password = value == null ? "" : value; }
        }

        private String _credential;
        public String Credential
        {
            get { return _credential; }
            set { _credential = value; }
        }

        private Boolean _isMaster;
        public Boolean IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }
    }
}

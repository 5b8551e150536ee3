/*
 * Extends PrintPointEmployee with an employee ID, credential, CPF and master flag. It also exposes
 * the base class's _name and _password fields through the Name and Password properties.
 */
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("B3EE107D-25E1-4C57-B2ED-A2F277C473B0")]
    public class PrintPointLiEmployee: PrintPointEmployee
    {
        private int _employeeID;

        private string _credential;
        private string _cpf;
        private bool _isMaster;

        public int EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value; }
        }

        public string Name
        {
            get { return _name; }
            // Null is stored as an empty string, so Name and Password read back non-null after
            // being set, while Credential and Cpf keep null as given.
            set { _name = (value == null) ? "" : value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = (value == null) ? "" : value; }
        }

        public string Credential
        {
            get { return _credential; }
            set { _credential = value; }
        }

        public string Cpf
        {
            get { return _cpf; }
            set { _cpf = value; }
        }

        public bool IsMaster
        {
            get { return _isMaster; }
            set { _isMaster = value; }
        }
    }
}

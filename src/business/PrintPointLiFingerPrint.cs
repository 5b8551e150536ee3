using System.Runtime.InteropServices;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// One fingerprint template per employee and finger type, in the device's string form.
    /// </summary>
    [Guid("6DDF7E80-D7C4-4B36-8971-B6DAC6C6C507")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PrintPointLiFingerPrint
    {
        private int _employeeID;
        private EFingerPrintType _fingerPrintType;
        private string _fingerPrint;

        public EFingerPrintType FingerPrintType
        {
            get { return _fingerPrintType; }
            set { _fingerPrintType = value; }
        }
        public string FingerPrint
        {
            get { return _fingerPrint; }
            set { _fingerPrint = value; }
        }
        public int EmployeeID
        {
            get { return _employeeID; }
            set { _employeeID = value; }
        }
        public PrintPointLiFingerPrint()
        {
        }
    }
}

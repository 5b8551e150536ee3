/*
 * Base for MRP record types, holding only the NSR string, which the change-employee record prints
 * first in its ToString.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("79A02533-D650-40a1-B7F2-E784083D69F5")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class MRPRecord
    {
        // The NSR number
        private string _nsr;

        public string NSR
        {
            get { return _nsr; }
            set { _nsr = value; }
        } 
        
    }
}

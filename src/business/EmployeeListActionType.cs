using System;
using System.Collections.Generic;

namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// Employee List Action Type.
    /// </summary>
    public enum EmployeeListActionType 
    {
        /// <summary>
        /// Inclusion of employee.
        /// </summary>
        Include,

        /// <summary>
        /// Exclusion of employee.
        /// </summary>
        Exclude,

        /// <summary>
        /// Total Programming of employee.
        /// </summary>
        TotalProgramming
    }
}

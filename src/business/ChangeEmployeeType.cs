using System;

namespace org.pelravio.brividex.watchComm.business {
    /// <summary>
    /// Employee Change Type.
    /// </summary>
    public enum ChangeEmployeeType 
    {
        /// <summary>
        /// Inclusion of employee.
        /// </summary>
        Inclusion,

        /// <summary>
        /// Exclusion of employee.
        /// </summary>
        Exclusion,

        /// <summary>
        /// Alteration of employee.
        /// </summary>
        Alteration
    }
}

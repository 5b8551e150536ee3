/*
 * Master permissions valued 1, 2, 4, distinct bits; 3 means PenDriveProgramming plus DateTime.
 */
using System;

namespace org.pelravio.brividex.watchComm.business {
    public enum PermissionMaster
    {
        PenDriveProgramming = 1,
        DateTime = 2,
        ProgrammingTechnical = 4
    }
}

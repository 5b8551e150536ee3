/*
 * States an MRP can report; NormalOperation is 0, the default.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum MRPStateType {
        NormalOperation,
        Unknown,
        WithoutEmployer,
        WithoutInitialActivation,
        Error,
        Initializing
    }
}

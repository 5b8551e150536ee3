/*
 * Subset of EConfigurationType keys, same numbers: DST and four printer settings.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum ParcialConfigurationType {
        DST = 1000,
        PrinterAdvanceSize = 7000,
        PrinterCutType = 7010,
        EnergyPrinter = 7020,
        LenghtBobbin = 7030
    }
}

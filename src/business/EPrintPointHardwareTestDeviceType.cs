/*
 * Parts a PrintPoint hardware test covers, valued 1 to 18 in declaration order.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum EPrintPointHardwareTestDeviceType
    {
        /// <summary>
        /// Starting at 1 leaves 0 unnamed, so a default value names no device.
        /// </summary>
        Display = 1,
        Keyboard,
        USB1,
        USB2,
        Communication,
        CabinetSensor,
        EnergySensor,
        LittlePaperSensor,
        NopaperSensor,
        CardReader,
        MagneticReader,
        BiometricReader,
        MRP1Memory,
        MRP2Memory,
        FRAMMemory,
        Flash1Memory,
        Flash2Memory,
        SDCardMemory
    }
}

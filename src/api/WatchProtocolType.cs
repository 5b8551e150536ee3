/*
 * Watch families plus Modem; BioPoint, MicroPoint, MiniPoint and Modem have their own message
 * enums.
 */
namespace org.pelravio.brividex.watchComm.api {
    public enum WatchProtocolType {
        BioPoint,
        MicroPoint,
        MiniPoint,
        BioLite,
        PrintPoint,
        PrintPointLi,
        MiniPrint,
        Face,
        Modem
    }
}

/*
 * Message direction, send or receive; with no modifier it stays internal.
 */
namespace org.pelravio.brividex.watchComm.impl.printpoint {
    enum EPrintPointAccessTypeClass {
        SendMessage,
        ReceiveMessage
    }
}

/*
 * Picks which side of a link this code plays: client or server.
 */
namespace org.pelravio.brividex.watchComm.api {
    public enum OperationType {
        Client,
        Server
    }
}

/*
 * Seven user messages, MessageUser1 to MessageUser7, valued 1 to 7; 0 names none.
 */
namespace org.pelravio.brividex.watchComm.business {
    public enum MessageUserType {
        MessageUser1 = 1,
        MessageUser2 = 2,
        MessageUser3 = 3,
        MessageUser4 = 4,
        MessageUser5 = 5,
        MessageUser6 = 6,
        MessageUser7 = 7
    }
}

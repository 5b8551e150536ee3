/*
 * Holds eight independent bool flags; as a struct it copies by value and every flag defaults to
 * false.
 */
namespace org.pelravio.brividex.watchComm.business {
    public struct TypeActionFunction {
        public bool ActiveFunction;
        public bool CheckList;
        public bool TriggerOut;
        public bool CheckJourney;
        public bool RequestsMaster;
        public bool RequesTypingKeyboard;
        public bool StoresRecordBlocked;
        public bool StoresRecordFreed;
    }
}

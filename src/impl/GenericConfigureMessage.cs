/*
 * Packs a message configuration into a fixed 23-byte payload: a type byte, a one-byte BCD code, a
 * flag byte built from the action switches, and then 20 ASCII bytes of description. GetData reads
 * every field, so Description must be set to a non-null string before the call, because PadRight
 * is called on it.
 */
using System.Text;
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl
{
    /// <summary>
    /// Twenty-three-byte payload: the message type, the message code in BCD, the eight action
    /// switches in one byte (ActiveFunction in the high bit, StoresRecordFreed in the low bit) and
    /// the description, space-padded or cut to 20 ASCII characters.
    /// </summary>
    internal class GenericConfigureMessage : AbstractMessage
    {
        public const int GENERIC_CONFIGURE_MESSAGE_SIZE = 23;
        private const int DESCRIPTION_SIZE = 20;

        private TypeMessageConfigurantion type;
        private byte messageCode;
        private string description;
        private TypeActionFunction actionFunction;

        public TypeMessageConfigurantion Type
        {
            get { return type; }
            set { type = value; }
        }

        public byte MessageCode
        {
            get { return messageCode; }
            set { messageCode = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public TypeActionFunction ActionFunction
        {
            get { return actionFunction; }
            set { actionFunction = value; }
        }

        public GenericConfigureMessage()
            : base(MessageType.ConfigureMessage)
        {
        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GENERIC_CONFIGURE_MESSAGE_SIZE];

            data[0] = (byte)type;
            // Index 0 of the BCD result holds the two lowest digits, so code 42 gives 0x42.
            data[1] = Util.Int64ToBCD(messageCode)[0];
            // The order of the arguments sets the order of the bits, so reordering them changes
            // which bit each switch lands in.
            data[2] = Util.SwitchBits(actionFunction.ActiveFunction, actionFunction.CheckList,
                actionFunction.TriggerOut, actionFunction.CheckJourney, actionFunction.RequestsMaster,
                actionFunction.RequesTypingKeyboard, actionFunction.StoresRecordBlocked,
                actionFunction.StoresRecordFreed);

            // PadRight followed by Substring always yields 20 characters. For example, "Lunch"
            // gets 15 trailing spaces, and longer text is cut at 20 characters. ASCII encoding
            // turns non-ASCII characters into '?'.
            byte[] text = Encoding.ASCII.GetBytes(description.PadRight(DESCRIPTION_SIZE, ' ').Substring(0, DESCRIPTION_SIZE));
            text.CopyTo(data, 3);

            return data;
        }

        public override int GetSize()
        {
            return GENERIC_CONFIGURE_MESSAGE_SIZE;
        }
    }
}

/*
 * Sends a single on/off flag as a one-byte padding message: Data[0] is 1 when enabled and 0 when
 * disabled.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.impl.printpoint;

namespace org.pelravio.brividex.watchComm.impl
{
    class GenericEnableLogDeniedAccessMessage : PaddingMessage
    {
        public bool Enable
        {
            get
            {
                // Any nonzero byte reads as enabled, not only 1.
                if (Data[0] == 0)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value == true)
                    Data[0] = 1;
                else
                    Data[0] = 0;
            }
        }

        public GenericEnableLogDeniedAccessMessage(bool enable)
            :base(1)
        {
            Enable = enable;
        }

        public GenericEnableLogDeniedAccessMessage()
            : base(1)
        {
            // The parameterless form starts disabled.
            Data[0] = 0;
        }
    }
}

using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// A working journey (schedule of shifts) to be set on the watch: weekly, monthly or
    /// periodic. Each subclass sets its TypeWorking.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public abstract class JourneyWorking
    {
        private TypeWorking typeWorking;

        /// <summary>
        /// Kind of journey; the encoders send it as the type byte.
        /// </summary>
        public TypeWorking TypeWorking
        {
            get { return typeWorking; }
            protected set { typeWorking = value; }
        }
    }
}

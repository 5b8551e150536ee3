using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// One period of a shift table: start and end.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ShiftTable
    {
        private short _inicio;
        private short _fim;

        /// <summary>
        /// Start, sent as 2 BCD bytes (0 to 9999), e.g. 800 for 08:00.
        /// </summary>
        public short Inicio
        {
            get { return _inicio; }
            set { _inicio = value; }
        }

        /// <summary>
        /// End, sent as 2 BCD bytes (0 to 9999), e.g. 1730 for 17:30.
        /// </summary>
        public short Fim
        {
            get { return _fim; }
            set { _fim = value; }
        }
    }
}

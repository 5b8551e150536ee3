using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// A fingerprint template of a card: which finger, and the template text.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Template
    {
        private TypeDedoDigital _dedoDigital;
        private string _digital;

        /// <summary>
        /// Finger the template belongs to.
        /// </summary>
        public TypeDedoDigital DedoDigital
        {
            get { return _dedoDigital; }
            set { _dedoDigital = value; }
        }

        /// <summary>
        /// The template, as the text the zkemkeeper SDK converts (FPTempConvertStr).
        /// </summary>
        public string Digital
        {
            get { return _digital; }
            set { _digital = value; }
        }
    }
}

/*
 * Builds the one-byte payload for a fingerprint inquiry message, whose message type is fixed in
 * the constructor. GetData encodes the selected InquiryFingerPrintType as BCD and keeps the first
 * byte of the result. GetSize always reports one byte.
 */
using org.pelravio.brividex.watchComm.api;
using org.pelravio.brividex.watchComm.business;

namespace org.pelravio.brividex.watchComm.impl.printpoint
{
    internal class PrintPointInquiryFingerPrintMessage : AbstractMessage
    {
        #region Atributos de Classe

        public const int MESSAGE_SIZE = 1;

        InquiryFingerPrintType _inquiryFingerPrintType;

        #endregion

        #region Propriedades

        public InquiryFingerPrintType InquiryFingerPrintType
        {
            get { return _inquiryFingerPrintType; }
            set { _inquiryFingerPrintType = value; }
        }

        #endregion

        #region Metodos

        public PrintPointInquiryFingerPrintMessage()
            : base(MessageType.InquiryFingerPrint)
        {

        }

        public override byte[] GetData()
        {
            byte[] data = new byte[GetSize()];

            // The enum's numeric value is BCD-encoded, and only element 0 of the result is kept.
            data[0] = Util.Int64ToBCD((int)_inquiryFingerPrintType)[0];

            return data;
        }

        public override int GetSize()
        {
            return MESSAGE_SIZE;
        }

        #endregion
    }
}

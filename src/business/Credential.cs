/*
 * Models a credential with a card code, a PIS string kept at exactly 12 characters, and a version
 * byte. It is comparable so that lists of credentials can be sorted by the numeric value of the
 * card code. The internal _crescentOrder flag decides the sort direction, and card codes that do
 * not parse compare as equal.
 */
using System;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [Guid("CD6C8D17-870B-4bfa-A537-3C859572B16B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Credential : IComparable
    {
        private string _cardCode;
        private string _pis;
        private byte _version;
        /// <summary>
        /// This flag defaults to false, which makes CompareTo sort in descending order. Code in the
        /// same assembly sets it to true to get ascending order.
        /// </summary>
        internal bool _crescentOrder = false;

        public string CardCode
        {
            get { return _cardCode; }
            set { this._cardCode = value; }
        }

        public string Pis
        {
            get { return _pis; }
            // The value is left-padded with zeros to 12 characters, then cut to the first 12. For
            // example, "123" becomes "000000000123", and a 14-character input loses its last two
            // characters. A null value throws.
            set { this._pis = value.PadLeft(12, char.Parse("0")).Substring(0, 12); }
        }

        public byte Version
        {
            get { return _version; }
            set { this._version = value; }
        }

        public Credential() { }

        /// <summary>
        /// Card codes are compared as decimals, so "010" and "10" are equal, and "9" sorts against
        /// "10" by numeric value. Only this instance's _crescentOrder is consulted, not the other
        /// credential's.
        /// </summary>
        public int CompareTo(Object obj)
        {
            Credential A = this;
            Credential B = (Credential)obj;

            try
            {
                if (decimal.Parse(A.CardCode) < decimal.Parse(B.CardCode))
                    return _crescentOrder ? -1 : 1;
                else if (decimal.Parse(A.CardCode) > decimal.Parse(B.CardCode))
                    return _crescentOrder ? 1 : -1;
                else
                    return 0;
            }
            catch
            {
                // Any parse failure, such as a null or non-numeric card code, makes the pair
                // compare as equal instead of throwing. A failed cast of obj throws before the try
                // and is not caught here.
                return 0;
            }
        }
    }
}

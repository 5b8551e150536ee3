/*
 * Holds one employee record in fixed-width text form: the setters pad and cut the PIS, name and
 * password to 12, 52 and 6 characters. CompareTo sorts employees by the numeric value of the PIS.
 * The sort direction comes from the _crescentOrder flag of the instance doing the comparing, and
 * it is descending by default.
 */
using System.Runtime.InteropServices;
using System;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("B58BFC15-715C-43f2-9549-9E6F80A6B019")]
    public class PrintPointEmployee : IComparable
    {
        #region Private Fields

        protected string _name;
        protected string _password;
        private int _costCenter;
        private string _pis = "0";

        #endregion


        public string Pis
        {
            get
            {
                return _pis;
            }

            set
            {
                // Left-pads with zeros and then keeps the first 12 characters, so "12345" becomes
                // "000000012345" and a 13-character value loses its last character.
                _pis = (value == null ? "" : value).PadLeft(12, '0').Substring(0, 12);
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = (value == null ? "" : value).PadRight(52, ' ').Substring(0, 52); }
        }

        public string Password
        {
            get { return _password; }
            set { _password = (value == null ? "" : value).PadLeft(6, '0').Substring(0, 6); }
        }

        public int CostCenter
        {
            get { return _costCenter; }
            set { _costCenter = value; }
        }
        /// <summary>
        /// With false, comparing a PIS of 5 against one of 9 returns 1, so the lower PIS sorts
        /// after the higher one.
        /// </summary>
        internal bool _crescentOrder = false;
        #region IComparable Members

        public int CompareTo(object obj)
        {
            PrintPointEmployee p1 = this;
            PrintPointEmployee p2 = (PrintPointEmployee)obj;
            try
            {
                if (long.Parse(p1.Pis) < long.Parse(p2.Pis))
                {
                    return this._crescentOrder == true ? -1 : 1;
                }
                else if (long.Parse(p1.Pis) > long.Parse(p2.Pis))
                {
                    return this._crescentOrder == true ? 1 : -1;
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                // A PIS that long.Parse rejects makes the pair compare as equal.
                return 0;
            }
        }

        #endregion

    }
}

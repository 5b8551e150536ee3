using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// Shift table sent to the watch: its id and its periods, in order. The message holds at most
    /// six periods.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ShiftTableCollection : IEnumerable
    {
        private List<ShiftTable> myList = new List<ShiftTable>();

        private short _id;

        /// <summary>
        /// Id of the shift table, sent as 2 BCD bytes (0 to 9999).
        /// </summary>
        public short Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public void Add(ShiftTable ShiftTable)
        {
            myList.Add(ShiftTable);
        }

        /// <summary>
        /// A method, not a property, so COM clients call Count() rather than reading it.
        /// </summary>
        public int Count()
        {
            return myList.Count;
        }

        public void Remove(ShiftTable ShiftTable)
        {
            myList.Remove(ShiftTable);
        }

        public void Clear()
        {
            myList.Clear();
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return myList.GetEnumerator();
        }

        #endregion
    }
}

/*
 * Wraps a private List of AlarmRings so that callers can add, remove, clear, count and foreach
 * over entries without touching the list itself. Enumeration uses the non-generic IEnumerable, so
 * items come out typed as object, in insertion order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// List of alarm rings sent to the watch, one message per alarm ring.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AlarmRingsCollection : IEnumerable
    {
        private List<AlarmRings> myList = new List<AlarmRings>();

        public void Add(AlarmRings AlarmRings)
        {
            myList.Add(AlarmRings);
        }

        public int Count()
        {
            return myList.Count;
        }

        /// <summary>
        /// Removes only the first entry equal to the argument; an entry that is not present is
        /// ignored.
        /// </summary>
        public void Remove(AlarmRings AlarmRings)
        {
            myList.Remove(AlarmRings);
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

/*
 * Keeps holidays in insertion order in a private list and exposes it to COM callers through Add,
 * Remove, Clear, a Count method and non-generic enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    /// <summary>
    /// List of holidays sent to the watch, one message per holiday.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class HolidayCollection : IEnumerable
    {
        private List<Holiday> myList = new List<Holiday>();

        public void Add(Holiday Holiday)
        {
            myList.Add(Holiday);
        }

        public int Count()
        {
            return myList.Count;
        }

        public void Remove(Holiday Holiday)
        {
            // List.Remove drops only the first equal entry and does nothing when none matches,
            // while Add accepts duplicates.
            myList.Remove(Holiday);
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

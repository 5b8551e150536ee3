/*
 * Wraps a private List<Card> as a COM-visible collection. Add, Remove and Clear pass straight to
 * the list, and Count is a method rather than a property. Enumeration goes only through the
 * explicit non-generic IEnumerable implementation, which returns the list's own enumerator.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace org.pelravio.brividex.watchComm.business
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("D558A317-4775-4633-9281-98EA2AF1744F")]
    public class CardCollection : IEnumerable
    {
        private List<Card> myList = new List<Card>();

        public void Add(Card Card)
        {
            myList.Add(Card);
        }
		
        public int Count()
        {
            return myList.Count;
        }

        public void Remove(Card Card)
        {
            // Removes only the first card equal to the argument; a card that is not in the list is
            // ignored.
            myList.Remove(Card);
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

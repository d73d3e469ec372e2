/*
 * Wraps a List<T> so that each member takes a lock before it touches the list. Enumeration walks a
 * copy made under that lock, so a foreach sees a snapshot, and adds or removes made during it do
 * not change what it visits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Thread-safe List<br/>
    /// Implements the full IList<T> interface
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ThreadSafeList<T> : IList<T>
    {
        /// <summary>
        /// Static, so one lock object is shared by every ThreadSafeList of the same T, and calls on
        /// separate lists of that type wait on each other.
        /// </summary>
        protected static Object _lock = new Object();
        protected List<T> ListItems { get; set; } = new List<T>();

        public IEnumerator<T> GetEnumerator()
        {
            return Clone().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Clone().GetEnumerator();
        }

        public int Count
        {
            get
            {
                lock (_lock)
                {
                    return ListItems?.Count ?? 0;
                }
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Returns items from the "real" list
        /// </summary>
        /// <returns></returns>
        public List<T> Safe()
        {
            lock (_lock)
            {
                // Returns the stored list itself, not a copy, so anything the caller does with it
                // runs outside the lock. A null list gives a new empty list that is not stored.
                return ListItems ?? new List<T>();
            }
        }

        public T this[int index]
        {
            get
            {
                lock (_lock)
                {
                    // No range check here: a bad index makes the List<T> indexer throw
                    // ArgumentOutOfRangeException.
                    return ListItems[index];
                }
            }
            set
            {
                lock (_lock)
                {
                    ListItems[index] = value;
                }
            }
        }

        public List<T> Clone()
        {
            List<T> newList = new List<T>();
            lock (_lock)
            {
                if (ListItems?.Count > 0)
                    ListItems.ForEach((x) => { newList.Add(x); });
            }

            return newList;
        }

        public int IndexOf(T item)
        {
            lock (_lock)
                return ListItems == null ? -1 : ListItems.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            lock (_lock)
            {
                // An index at or past Count appends instead. For example, Insert(9, x) on a
                // three-item list puts x at position 3.
                if (ListItems?.Count > index)
                    ListItems.Insert(index, item);
                else
                    ListItems.Add(item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (_lock)
            {
                // Negative or too-large indexes are ignored silently instead of throwing.
                if (ListItems?.Count > index && index >= 0)
                {
                    ListItems.RemoveAt(index);
                }
            }
        }

        public void Add(T item)
        {
            lock (_lock)
            {
                // Add and Clear recreate the list if ListItems has been set to null, so they still
                // work in that state.
                ListItems = ListItems ?? new List<T>();
                ListItems.Add(item);
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                ListItems = ListItems ?? new List<T>();
                ListItems.Clear();
            }
        }

        public bool Contains(T item)
        {
            lock (_lock)
                return ListItems?.Count > 0 ? ListItems.Contains(item) : false;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            lock (_lock)
            {
                ListItems?.CopyTo(array, arrayIndex);
            }
        }

        public bool Remove(T item)
        {
            lock (_lock)
                return ListItems?.Count > 0 ? ListItems.Remove(item) : false;
        }
    }
}

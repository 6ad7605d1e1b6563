// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): the 1-based COM-style collection under the in-memory collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>A list indexed like a COM collection: by 1-based position or by name.</summary>
    public class ComList<T> : IEnumerable<T>
    {
        protected readonly List<T> list;
        readonly Func<T, string> nameOf;

        public ComList(Func<T, string> nameOf = null, List<T> items = null)
        {
            this.nameOf = nameOf;
            list = items ?? new List<T>();
        }

        public int Count => list.Count;

        public T Get(object index)
        {
            if (index is string name && nameOf != null)
            {
                foreach (T item in list)
                    if (string.Equals(nameOf(item), name, StringComparison.OrdinalIgnoreCase)) return item;
                throw new COMException("The object '" + name + "' could not be found.");
            }
            int i = Convert.ToInt32(index);
            if (i < 1 || i > list.Count) throw new COMException("Array index out of bounds: " + i);
            return list[i - 1];
        }

        public void Add(T item) => list.Add(item);
        public bool Remove(T item) => list.Remove(item);
        public void RemoveAt(int index) => list.RemoveAt(index - 1);
        public void Clear() => list.Clear();
        public bool Contains(T item) => list.Contains(item);
        public List<T> ToList() => new List<T>(list);
        /// <summary>
        /// Loops over a copy, so removing items inside a foreach skips nothing, unlike Outlook's
        /// live collections.
        /// </summary>
        public IEnumerator<T> GetEnumerator() => new List<T>(list).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

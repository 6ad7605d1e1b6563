using System.Collections.Generic;
using System.Linq;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// A cache of at most a fixed number of entries. When it is full, adding a new key first drops
    /// the given number of entries that were accessed longest ago.
    /// </summary>
    internal class FixedSizeCache
    {
        private readonly int maxSize;
        private readonly Dictionary<string, CacheItem> items = new Dictionary<string, CacheItem>();
        private long accessCounter;

        public FixedSizeCache(int maxSize)
        {
            this.maxSize = maxSize;
        }

        public object GetOrDefault(string key)
        {
            lock (items)
            {
                CacheItem item;
                if (!items.TryGetValue(key, out item))
                    return null;
                item.LastAccess = ++accessCounter;
                return item.Value;
            }
        }

        public void AddOrUpdate(string key, object value, int removeWhenFull)
        {
            lock (items)
            {
                if (!items.ContainsKey(key) && items.Count >= maxSize)
                {
                    foreach (string oldKey in items.OrderBy(i => i.Value.LastAccess).Take(System.Math.Max(1, removeWhenFull)).Select(i => i.Key).ToList())
                        items.Remove(oldKey);
                }
                items[key] = new CacheItem { Value = value, LastAccess = ++accessCounter };
            }
        }

        public int GetCount()
        {
            lock (items)
            {
                return items.Count;
            }
        }
    }
}

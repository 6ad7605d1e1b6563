/*
 * Pairs a cached value with a long that records its last access.
 */
namespace Siemens.NorsaRio.Office.Common
{
    internal class CacheItem
    {
        public object Value { get; set; }
        public long LastAccess { get; set; }
    }
}

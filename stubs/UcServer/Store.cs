// Stand-in for the UC server (ixdefen-servlets REST API and its WebSocket) that ServletConnector talks to.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UcServer
{
    /// <summary>
    /// One in-memory collection of JSON objects (rule cards, contacts, ...). The server gives each
    /// new object its id, under the key the client's class reads it from.
    /// </summary>
    public class Store
    {
        private readonly List<JObject> _items = new List<JObject>();
        private readonly string _idKey;
        private readonly string _prefix;
        private int _next;

        /// <param name="emptyIsNoContent">an empty list is answered 204, as for the lists whose
        /// connectors read "no content" as empty</param>
        public Store(string idKey, string prefix, bool emptyIsNoContent = false)
        {
            _idKey = idKey;
            _prefix = prefix;
            EmptyIsNoContent = emptyIsNoContent;
        }

        public bool EmptyIsNoContent { get; private set; }

        public string IdKey { get { return _idKey; } }

        public IEnumerable<JObject> Items { get { return _items.ToArray(); } }

        public JObject Add(JObject item)
        {
            item[_idKey] = _prefix + (++_next);
            _items.Add(item);
            return item;
        }

        /// <summary>Adds an item under an id the client chose.</summary>
        public JObject Put(string id, JObject item)
        {
            item[_idKey] = id;
            _items.Add(item);
            return item;
        }

        public JObject Get(string id)
        {
            return _items.FirstOrDefault(i => (string)i[_idKey] == id);
        }

        /// <summary>Replaces the object under the id; the id itself cannot be changed.</summary>
        public JObject Replace(string id, JObject item)
        {
            int index = _items.FindIndex(i => (string)i[_idKey] == id);
            if (index < 0) return null;
            item[_idKey] = id;
            _items[index] = item;
            return item;
        }

        public JObject Remove(string id)
        {
            JObject item = Get(id);
            if (item != null) _items.Remove(item);
            return item;
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}

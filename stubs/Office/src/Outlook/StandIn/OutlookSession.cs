// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): the in-memory MAPI session with its store, folders and address book.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>The MAPI namespace: one store with the default folders, the address book and the current user.</summary>
    public class OutlookSession : NameSpace
    {
        internal readonly OutlookApplication application;
        readonly Dictionary<OlDefaultFolders, OutlookFolder> defaultFolders = new Dictionary<OlDefaultFolders, OutlookFolder>();
        readonly OutlookStore store;

        internal OutlookSession(OutlookApplication application, string userName, string smtpAddress, bool exchange)
        {
            this.application = application;
            ExchangeConnectionMode = exchange ? OlExchangeConnectionMode.olCachedConnectedFull : OlExchangeConnectionMode.olNoExchange;
            var me = exchange ? OutlookAddressEntry.ExchangeUser(this, userName, smtpAddress) : OutlookAddressEntry.Smtp(this, userName, smtpAddress);
            GlobalAddressList.Add(me);
            CurrentUser = new OutlookRecipient(this, me);
            store = new OutlookStore(this, "Mailbox - " + userName, exchange ? me.Address : null);
            var root = store.Root;
            void Default(OlDefaultFolders id, string name) => defaultFolders[id] = (OutlookFolder)root.Folders.Add(name);
            Default(OlDefaultFolders.olFolderInbox, "Inbox");
            Default(OlDefaultFolders.olFolderOutbox, "Outbox");
            Default(OlDefaultFolders.olFolderSentMail, "Sent Items");
            Default(OlDefaultFolders.olFolderDeletedItems, "Deleted Items");
            Default(OlDefaultFolders.olFolderDrafts, "Drafts");
            Default(OlDefaultFolders.olFolderCalendar, "Calendar");
            Default(OlDefaultFolders.olFolderContacts, "Contacts");
            Default(OlDefaultFolders.olFolderTasks, "Tasks");
        }

        public Application Application => application;
        public NameSpace Session => this;
        public Recipient CurrentUser { get; }
        /// <summary>Host side: the connection state Outlook reports.</summary>
        public OlExchangeConnectionMode ExchangeConnectionMode { get; set; }
        public bool Offline
        {
            get
            {
                var mode = ExchangeConnectionMode;
                return mode == OlExchangeConnectionMode.olOffline || mode == OlExchangeConnectionMode.olCachedOffline
                    || mode == OlExchangeConnectionMode.olDisconnected || mode == OlExchangeConnectionMode.olCachedDisconnected;
            }
        }
        /// <summary>The session's MAPI object: handing it to Redemption makes an RDO session read this same store.</summary>
        public object MAPIOBJECT => this;
        public Stores Stores => new OutlookStores(store);
        public Store DefaultStore => store;
        public AddressList GetGlobalAddressList() => AddressLists[1];
        public AddressLists AddressLists => new OutlookAddressLists(new OutlookAddressList("Global Address List", GlobalAddressList),
            new OutlookAddressList("Contacts", ContactEntries().ToList()));

        /// <summary>Host side: the address book (Exchange users and SMTP entries) to resolve names against.</summary>
        public List<OutlookAddressEntry> GlobalAddressList { get; } = new List<OutlookAddressEntry>();
        /// <summary>The names Outlook offers while typing (the nickname cache); sending a mail adds its recipients.</summary>
        public List<AddressEntry> Nicknames { get; } = new List<AddressEntry>();

        /// <summary>
        /// Only the eight folders made in the constructor exist here. In Outlook, the default store
        /// also has others, such as Notes, Journal and Junk E-mail; asking for one of those throws
        /// here.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            if (defaultFolders.TryGetValue(FolderType, out OutlookFolder folder)) return folder;
            throw new COMException("The default folder does not exist: " + FolderType);
        }

        internal OutlookFolder DefaultFolderFor(OutlookItem item) => (OutlookFolder)GetDefaultFolder(
            item is AppointmentItem ? OlDefaultFolders.olFolderCalendar : item is ContactItem ? OlDefaultFolders.olFolderContacts
            : item is TaskItem ? OlDefaultFolders.olFolderTasks : item is MailItem ? OlDefaultFolders.olFolderDrafts : OlDefaultFolders.olFolderInbox);

        /// <summary>
        /// EntryIDStore is ignored and only this one store is searched, across every folder's
        /// items. In Outlook, the store id picks the store the item is opened from.
        /// </summary>
        public object GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            var item = store.Root.AllItems().FirstOrDefault(i => i.EntryID == EntryIDItem);
            if (item == null) throw new COMException("The item could not be found: " + EntryIDItem);
            return item;
        }

        /// <summary>Every address entry the session knows: the address book, the contacts' e-mail entries, the nicknames.</summary>
        internal IEnumerable<AddressEntry> AllEntries() => GlobalAddressList.Cast<AddressEntry>().Concat(ContactEntries()).Concat(Nicknames);

        internal IEnumerable<OutlookAddressEntry> ContactEntries() =>
            store.Root.AllItems().OfType<OutlookContact>().SelectMany(c => c.EmailEntries());

        public AddressEntry GetAddressEntryFromID(string ID)
        {
            var entry = AllEntries().FirstOrDefault(e => e.ID == ID) ?? OutlookAddressEntry.FromOneOffID(this, ID);
            if (entry == null) throw new COMException("The address entry could not be found: " + ID);
            return entry;
        }

        /// <summary>Resolves a display name or e-mail address as Outlook's Check Names does; null if nothing matches.</summary>
        internal AddressEntry Resolve(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            name = name.Trim();
            var entry = AllEntries().FirstOrDefault(e => Matches(e, name));
            if (entry == null && name.IndexOf('@') > 0 && name.IndexOf(' ') < 0) entry = OutlookAddressEntry.OneOff(this, name);
            return entry;
        }

        static bool Matches(AddressEntry e, string name) =>
            string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(e.Address, name, StringComparison.OrdinalIgnoreCase)
            || (e is ExchangeUser x && string.Equals(x.PrimarySmtpAddress, name, StringComparison.OrdinalIgnoreCase));

        public Recipient CreateRecipient(string RecipientName) => new OutlookRecipient(this, RecipientName);
    }

    public class OutlookStore : Store
    {
        /// <summary>An Exchange mailbox of the owner (its Exchange address), or a data file (owner null).</summary>
        internal OutlookStore(OutlookSession session, string name, string ownerAddress)
        {
            DisplayName = name;
            IsCachedExchange = ownerAddress != null;
            IsDataFileStore = ownerAddress == null;
            FilePath = name + (ownerAddress != null ? ".ost" : ".pst");
            StoreID = BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes("STORE\0" + (ownerAddress ?? FilePath) + "\0")).Replace("-", "");
            Root = new OutlookFolder(session, this, null, name);
        }
        public string DisplayName { get; }
        /// <summary>Hex of the store's binary id, which holds the mailbox owner's Exchange address (or the file path).</summary>
        public string StoreID { get; }
        public string FilePath { get; }
        /// <summary>Host side: the store's kind.</summary>
        public bool IsCachedExchange { get; set; }
        public bool IsDataFileStore { get; set; }
        internal OutlookFolder Root { get; }
        public MAPIFolder GetRootFolder() => Root;
    }

    public class OutlookStores : ComList<Store>, Stores
    {
        internal OutlookStores(params Store[] stores) : base(s => s.DisplayName, stores.ToList()) { }
        Store Stores.this[object Index] => Get(Index);
    }

    public class OutlookFolder : Folder
    {
        readonly OutlookSession session;
        readonly OutlookStore store;

        internal OutlookFolder(OutlookSession session, OutlookStore store, OutlookFolder parent, string name)
        {
            this.session = session;
            this.store = store;
            Parent = parent;
            Name = name;
            Items = new OutlookItems(this, new List<object>());
            Folders = new OutlookFolders(this);
        }

        public string Name { get; set; }
        public string EntryID { get; } = Guid.NewGuid().ToString("N").ToUpperInvariant();
        public string StoreID => store.StoreID;
        public object Parent { get; }
        public Items Items { get; }
        public Folders Folders { get; }
        internal OutlookSession Session => session;
        internal OutlookStore Store => store;

        /// <summary>Host side: puts an item into this folder (as Outlook's Save or Move would).</summary>
        public T Add<T>(T item) where T : OutlookItem
        {
            item.MoveTo(this);
            return item;
        }

        internal IEnumerable<OutlookItem> AllItems() =>
            ((OutlookItems)Items).Contents.OfType<OutlookItem>().Concat(((OutlookFolders)Folders).SelectMany(f => ((OutlookFolder)f).AllItems()));
    }

    public class OutlookFolders : ComList<MAPIFolder>, Folders
    {
        readonly OutlookFolder owner;
        internal OutlookFolders(OutlookFolder owner) : base(f => f.Name) { this.owner = owner; }
        MAPIFolder Folders.this[object Index] => Get(Index);
        /// <summary>
        /// Type is ignored here, and a name already in use is added as a second folder. Outlook
        /// uses Type to choose the folder's kind and fails on a duplicate name.
        /// </summary>
        public MAPIFolder Add(string Name, object Type = null)
        {
            var folder = new OutlookFolder(owner.Session, owner.Store, owner, Name);
            Add(folder);
            return folder;
        }
    }

    /// <summary>A folder's items, or a sorted/restricted view of them.</summary>
    public class OutlookItems : Items
    {
        readonly OutlookFolder folder;
        List<object> items;

        internal OutlookItems(OutlookFolder folder, List<object> items)
        {
            this.folder = folder;
            this.items = items;
        }

        internal List<object> Contents => items;
        public int Count => items.Count;
        public object this[object Index]
        {
            get
            {
                if (Index is string subject) return items.OfType<OutlookItem>().FirstOrDefault(i => i.Subject == subject);
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > items.Count) throw new COMException("Array index out of bounds: " + i);
                return items[i - 1];
            }
        }

        /// <summary>The first item matching a filter (as Restrict takes it), or null.</summary>
        public object Find(string Filter) => ((OutlookItems)Restrict(Filter)).items.FirstOrDefault();

        /// <summary>Sorts this collection by one property, e.g. "[Start]".</summary>
        public void Sort(string Property, object Descending = null)
        {
            string name = Property.Trim('[', ']', ' ');
            var sorted = items.OrderBy(i => ValueOf(i, name) as IComparable).ToList();
            if (Descending is bool d && d) sorted.Reverse();
            items = sorted;
        }

        /// <summary>A view of the items that match a filter like "[Start] &lt;= '1/2/2026 10:00' AND [End] &gt; '...'".</summary>
        public Items Restrict(string Filter)
        {
            // Only comparisons joined by AND are understood. Outlook's Jet filters also take OR
            // and NOT, and it accepts DASL filters that start with @SQL=. None of these parse
            // here.
            var conditions = Filter.Split(new[] { " AND ", " and " }, StringSplitOptions.RemoveEmptyEntries).Select(ParseCondition).ToList();
            return new OutlookItems(folder, items.Where(i => conditions.All(c => c(i))).ToList());
        }

        static Func<object, bool> ParseCondition(string condition)
        {
            condition = condition.Trim();
            int close = condition.IndexOf(']');
            string name = condition.Substring(1, close - 1);
            string rest = condition.Substring(close + 1).Trim();
            string op = new[] { "<=", ">=", "<>", "=", "<", ">" }.First(o => rest.StartsWith(o));
            string text = rest.Substring(op.Length).Trim().Trim('\'', '"').Replace("''", "'");
            return item =>
            {
                object value = ValueOf(item, name);
                int cmp;
                if (value is DateTime date) cmp = date.CompareTo(DateTime.Parse(text, CultureInfo.CurrentCulture));
                else if (value is bool flag) cmp = flag.CompareTo(bool.Parse(text));
                else if (value is int number) cmp = number.CompareTo(int.Parse(text));
                else cmp = string.Compare(value?.ToString() ?? "", text, StringComparison.OrdinalIgnoreCase);
                switch (op)
                {
                    case "<=": return cmp <= 0;
                    case ">=": return cmp >= 0;
                    case "<>": return cmp != 0;
                    case "<": return cmp < 0;
                    case ">": return cmp > 0;
                    default: return cmp == 0;
                }
            };
        }

        internal static object ValueOf(object item, string name)
        {
            PropertyInfo property = item.GetType().GetProperty(name);
            if (property != null) return property.GetValue(item);
            return (item as OutlookItem)?.UserProperties.Find(name)?.Value;
        }

        internal void Added(object item) => items.Add(item);
        internal void Removed(object item) => items.Remove(item);

        public System.Collections.IEnumerator GetEnumerator() => new List<object>(items).GetEnumerator();
    }

    public class OutlookAddressList : AddressList
    {
        internal OutlookAddressList(string name, IEnumerable<OutlookAddressEntry> entries)
        {
            Name = name;
            AddressEntries = new OutlookAddressEntries(entries);
        }
        public string Name { get; }
        public AddressEntries AddressEntries { get; }
    }

    public class OutlookAddressLists : ComList<AddressList>, AddressLists
    {
        internal OutlookAddressLists(params AddressList[] lists) : base(l => l.Name, lists.ToList()) { }
        AddressList AddressLists.this[object Index] => Get(Index);
    }

    public class OutlookAddressEntries : ComList<AddressEntry>, AddressEntries
    {
        internal OutlookAddressEntries(IEnumerable<OutlookAddressEntry> entries) : base(e => e.Name, entries.Cast<AddressEntry>().ToList()) { }
        AddressEntry AddressEntries.this[object Index] => Get(Index);
    }
}

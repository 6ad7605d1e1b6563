// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): the in-memory item base with its events, properties and attachments.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>
    /// What every in-memory item shares: a property bag (setting a property raises PropertyChange), user properties,
    /// MAPI properties, attachments, and the item events raised by Display (Open), Save (Write), Close, Delete (BeforeDelete), Send.
    /// </summary>
    public abstract class OutlookItem : ItemBase, ItemEvents_10_Event
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal readonly OutlookSession session;

        protected OutlookItem(OutlookSession session)
        {
            this.session = session;
            UserProperties = new OutlookUserProperties(this);
            PropertyAccessor = new OutlookPropertyAccessor(MapiProperty);
            Attachments = new OutlookAttachments();
        }

        protected T Get<T>(T fallback = default(T), [CallerMemberName] string name = null) =>
            values.TryGetValue(name, out object value) ? (T)value : fallback;

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            if (values.TryGetValue(name, out object old) && Equals(old, value)) return;
            values[name] = value;
            PropertyChange?.Invoke(name);
        }

        public Application Application => session.Application;
        public NameSpace Session => session;
        public object Parent { get; internal set; }
        public string EntryID { get; internal set; } = string.Empty;
        public abstract string MessageClass { get; }
        public string Subject { get => Get(""); set => Set(value); }
        public string Body { get => Get(""); set => Set(value); }
        public UserProperties UserProperties { get; }
        public ItemProperties ItemProperties => new OutlookItemProperties(this);
        public PropertyAccessor PropertyAccessor { get; }
        public Attachments Attachments { get; }

        /// <summary>A MAPI property by its id (e.g. 0x0037 subject); null if the item has none.</summary>
        protected virtual object MapiProperty(int id)
        {
            switch (id)
            {
                case 0x0037: return Subject;
                case 0x1000: return Body;
                case 0x001A: return MessageClass;
                // The entry id is answered as a string here, unlike Outlook, where PR_ENTRYID is a
                // binary property and GetProperty gives a byte array.
                case 0x0FFF: return EntryID;
                default: return null;
            }
        }

        /// <summary>Saves the item (raises Write; it may cancel) into its folder, or the default folder of its kind.</summary>
        public void Save()
        {
            bool cancel = false;
            Write?.Invoke(ref cancel);
            if (!cancel) Store();
        }

        /// <summary>Puts a new saved item into its folder.</summary>
        protected virtual void Store()
        {
            var folder = Parent as OutlookFolder ?? session.DefaultFolderFor(this);
            if (EntryID.Length == 0 || Parent == null || !((OutlookItems)folder.Items).Contents.Contains(this)) MoveTo(folder);
        }

        internal void MoveTo(OutlookFolder folder)
        {
            if (EntryID.Length == 0) EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant() + "0000";
            if (Parent is OutlookFolder old) ((OutlookItems)old.Items).Removed(this);
            Parent = folder;
            ((OutlookItems)folder.Items).Added(this);
        }

        /// <summary>Opens the item in an inspector (raises Open, then the Inspectors' NewInspector).</summary>
        public void Display(object Modal = null) => session.application.Display(this);

        /// <summary>Closes the item's inspector (raises Close; it may cancel); olSave saves first.</summary>
        public void Close(OlInspectorClose SaveMode)
        {
            bool cancel = false;
            Close_?.Invoke(ref cancel);
            if (cancel) return;
            // Only olSave saves. olPromptForSave closes without asking anything, unlike Outlook,
            // which asks the user whether to save.
            if (SaveMode == OlInspectorClose.olSave) Save();
            session.application.CloseInspectorsOf(this);
        }

        /// <summary>Deletes the item (raises BeforeDelete; it may cancel): it moves to Deleted Items, or is gone if it was there.</summary>
        public void Delete()
        {
            bool cancel = false;
            BeforeDelete?.Invoke(this, ref cancel);
            if (cancel) return;
            session.application.CloseInspectorsOf(this);
            var deleted = (OutlookFolder)session.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems);
            if (Parent == deleted) { ((OutlookItems)deleted.Items).Removed(this); Parent = null; }
            else if (Parent != null) MoveTo(deleted);
        }

        /// <summary>Sends the item (raises Send; it may cancel); false if cancelled.</summary>
        protected bool RaiseSend()
        {
            bool cancel = false;
            Send_?.Invoke(ref cancel);
            return !cancel;
        }

        internal bool RaiseOpen()
        {
            bool cancel = false;
            Open?.Invoke(ref cancel);
            return !cancel;
        }

        event ItemEvents_10_CloseEventHandler Close_;
        event ItemEvents_10_SendEventHandler Send_;
        public event ItemEvents_10_OpenEventHandler Open;
        public event ItemEvents_10_WriteEventHandler Write;
        public event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete;
        public event ItemEvents_10_PropertyChangeEventHandler PropertyChange;
        // The events named like the item's methods are reached through ItemEvents_10_Event, as in the interop.
        event ItemEvents_10_CloseEventHandler ItemEvents_10_Event.Close { add { Close_ += value; } remove { Close_ -= value; } }
        event ItemEvents_10_SendEventHandler ItemEvents_10_Event.Send { add { Send_ += value; } remove { Send_ -= value; } }
    }

    public class OutlookUserProperty : UserProperty
    {
        readonly OutlookItem item;
        object value;

        internal OutlookUserProperty(OutlookItem item, string name, OlUserPropertyType type)
        {
            this.item = item;
            Name = name;
            Type = type;
        }
        public string Name { get; }
        public OlUserPropertyType Type { get; }
        public object Value
        {
            get { return value ?? (Type == OlUserPropertyType.olYesNo ? (object)false : Type == OlUserPropertyType.olText ? "" : null); }
            set
            {
                this.value = value;
            }
        }
        public void Delete() => ((OutlookUserProperties)item.UserProperties).Remove(this);
    }

    public class OutlookUserProperties : ComList<UserProperty>, UserProperties
    {
        readonly OutlookItem item;
        internal OutlookUserProperties(OutlookItem item) : base(p => p.Name) { this.item = item; }
        UserProperty UserProperties.this[object Index] => Get(Index);

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            var property = Find(Name);
            if (property != null) return property;
            property = new OutlookUserProperty(item, Name, Type);
            Add(property);
            return property;
        }

        public UserProperty Find(string Name, object Custom = null) =>
            list.FirstOrDefault(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        public void Remove(int Index) => RemoveAt(Index);
    }

    /// <summary>An item's built-in or user property by name.</summary>
    public class OutlookItemProperty : ItemProperty
    {
        readonly OutlookItem item;
        internal OutlookItemProperty(OutlookItem item, string name)
        {
            this.item = item;
            Name = name;
        }
        public string Name { get; }
        public object Value
        {
            get { return OutlookItems.ValueOf(item, Name); }
            set
            {
                var property = item.GetType().GetProperty(Name);
                if (property != null && property.CanWrite) property.SetValue(item, value);
                else item.UserProperties.Find(Name).Value = value;
            }
        }
    }

    public class OutlookItemProperties : ItemProperties
    {
        readonly OutlookItem item;
        internal OutlookItemProperties(OutlookItem item) { this.item = item; }
        IEnumerable<string> Names => item.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name)
            .Concat(((OutlookUserProperties)item.UserProperties).Select(p => p.Name));
        public int Count => Names.Count();
        public ItemProperty this[object Index]
        {
            get
            {
                string name = Index as string ?? Names.ElementAt(Convert.ToInt32(Index) - 1);
                if (!Names.Contains(name)) throw new COMException("The property does not exist: " + name);
                return new OutlookItemProperty(item, name);
            }
        }
        public System.Collections.IEnumerator GetEnumerator() => Names.Select(n => new OutlookItemProperty(item, n)).GetEnumerator();
    }

    /// <summary>
    /// Properties by schema name: "http://schemas.microsoft.com/mapi/proptag/0xIIIITTTT" is answered from the owner
    /// (multi-valued types 0x1xxx as string[]); other names hold what SetProperty stored. A missing property throws.
    /// </summary>
    public class OutlookPropertyAccessor : PropertyAccessor
    {
        const string ProptagPrefix = "http://schemas.microsoft.com/mapi/proptag/0x";
        readonly Func<int, object> owner;
        readonly Dictionary<string, object> stored = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal OutlookPropertyAccessor(Func<int, object> owner) { this.owner = owner; }

        public object GetProperty(string SchemaName)
        {
            if (stored.TryGetValue(SchemaName, out object value)) return value;
            if (SchemaName.StartsWith(ProptagPrefix, StringComparison.OrdinalIgnoreCase))
                value = Tag(owner, Convert.ToInt32(SchemaName.Substring(ProptagPrefix.Length), 16));
            if (value == null) throw new COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
            return value;
        }

        /// <summary>
        /// The value is kept only in this accessor. Setting a proptag name for a property the item
        /// has, such as the subject, leaves the item's own property as it was, unlike Outlook,
        /// where SetProperty writes that property of the item.
        /// </summary>
        public void SetProperty(string SchemaName, object Value) => stored[SchemaName] = Value;

        /// <summary>Binary (an entry id) as the hex string GetAddressEntryFromID/GetItemFromID take.</summary>
        public string BinaryToString(object Value) => BitConverter.ToString((byte[])Value).Replace("-", "");

        internal static byte[] StringToBinary(string hex) =>
            Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        /// <summary>A property by its tag: the high word is the id, type 0x1xxx asks for a multi-valued one.</summary>
        internal static object Tag(Func<int, object> owner, int tag)
        {
            // Only the multi-valued flag of the type word is looked at. The owner is asked by id
            // alone, so any type gives the same value, unlike Outlook, where the type must match
            // the property.
            object value = owner((tag >> 16) & 0xFFFF);
            if (value == null || (value is string s && s.Length == 0)) return null;
            return (tag & 0x1000) != 0 && !(value is string[]) ? new[] { value.ToString() } : value;
        }
    }

    public class OutlookAttachment : Attachment
    {
        readonly OutlookAttachments owner;
        readonly byte[] content;
        internal OutlookAttachment(OutlookAttachments owner, string path, string displayName)
        {
            this.owner = owner;
            content = File.ReadAllBytes(path);
            FileName = Path.GetFileName(path);
            DisplayName = displayName ?? FileName;
            PropertyAccessor = new OutlookPropertyAccessor(id => id == 0x3704 || id == 0x3707 ? FileName : id == 0x0E20 ? (object)content.Length : null);
        }
        public string DisplayName { get; set; }
        public string FileName { get; }
        public int Index => owner.ToList().IndexOf(this) + 1;
        public OlAttachmentType Type => OlAttachmentType.olByValue;
        public PropertyAccessor PropertyAccessor { get; }
        public void SaveAsFile(string Path) => File.WriteAllBytes(Path, content);
        public void Delete() => owner.Remove(this);
    }

    public class OutlookAttachments : ComList<Attachment>, Attachments
    {
        internal OutlookAttachments() : base(a => a.DisplayName) { }
        Attachment Attachments.this[object Index] => Get(Index);
        /// <summary>Attaches a copy of the file at Source (a path).</summary>
        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            // Source is cast to a file path, and Type and Position are ignored, so every
            // attachment is by value. Outlook also takes an Outlook item as Source and honours
            // Type.
            var attachment = new OutlookAttachment(this, (string)Source, DisplayName as string);
            base.Add(attachment);
            return attachment;
        }
        public void Remove(int Index) => RemoveAt(Index);
    }
}

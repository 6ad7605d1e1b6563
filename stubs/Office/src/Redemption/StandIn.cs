// Stand-in for Redemption (the RDO library over Extended MAPI): RDO objects reading the in-memory Outlook session's store.
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace Redemption
{
    public static class RedemptionLoader
    {
        /// <summary>A new session; it reads a store once MAPIOBJECT is set to an Outlook session's MAPIOBJECT.</summary>
        public static RDOSession new_RDOSession() => new Redemption.StandIn.RdoSession();
    }
}

namespace Redemption.StandIn
{
    public class RdoSession : RDOSession
    {
        OutlookSession session;

        public object MAPIOBJECT
        {
            get { return session; }
            set { session = value as OutlookSession ?? throw new ArgumentException("Not a MAPI session object."); }
        }

        OutlookSession Session => session ?? throw new COMException("The session is not logged on (MAPIOBJECT is not set).");
        public object ParentWindow { get; set; }
        public RDOAddressBook AddressBook => new RdoAddressBook(Session);
        public RDOAddressEntry CurrentUser => new RdoAddressEntry(Session.CurrentUser.AddressEntry);

        public RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null) =>
            new RdoAddressEntry(Session.GetAddressEntryFromID(EntryID));

        /// <summary>
        /// ProfileOrFileName is ignored, so this is always the session's Nicknames list. Redemption
        /// reads the cache of the given profile or file.
        /// </summary>
        public RDONicknames GetNicknames(object ProfileOrFileName = null) => new RdoNicknames(Session);

        public RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType) =>
            new RdoFolder(Session.GetDefaultFolder((OlDefaultFolders)(int)FolderType));

        public object GetRDOObjectFromOutlookObject(object OutlookObject, object Flags = null) => Wrap(OutlookObject);

        /// <summary>
        /// Mail items and any other kind throw here. Redemption also gives objects such as RDOMail
        /// for them.
        /// </summary>
        internal static object Wrap(object item)
        {
            if (item is OutlookAppointment appointment) return new RdoAppointmentItem(appointment);
            if (item is OutlookContact contact) return new RdoContactItem(contact);
            if (item is MAPIFolder folder) return new RdoFolder(folder);
            throw new COMException("No RDO object for " + item?.GetType().Name);
        }
    }

    /// <summary>What all RDO wrappers share: the entry id and MAPI properties by tag, taken from the Outlook object.</summary>
    public abstract class RdoProp : _MAPIProp
    {
        readonly Func<string, object> property;
        protected RdoProp(Func<string, object> property) { this.property = property; }
        public abstract string EntryID { get; }
        public object this[object PropTag]
        {
            get
            {
                object value = property("http://schemas.microsoft.com/mapi/proptag/0x" + Convert.ToInt32(PropTag).ToString("X8"));
                return value ?? throw new COMException("MAPI_E_NOT_FOUND");
            }
        }
        public virtual void Save() { }

        protected static Func<string, object> Reader(PropertyAccessor accessor) => name =>
        {
            try { return accessor.GetProperty(name); }
            catch (COMException) { return null; }
        };
    }

    public class RdoAddressBook : RdoProp, RDOAddressBook
    {
        readonly OutlookSession session;
        internal RdoAddressBook(OutlookSession session) : base(name => null) { this.session = session; }
        public override string EntryID => string.Empty;

        /// <summary>The entry matching a display name or address; throws when nothing matches, as Redemption does.</summary>
        public RDOAddressEntry ResolveName(string Name, object ShowDialog = null, object ParentWnd = null)
        {
            Recipient recipient = session.CreateRecipient(Name);
            if (!recipient.Resolve()) throw new COMException("Could not resolve name \"" + Name + "\".");
            return new RdoAddressEntry(recipient.AddressEntry);
        }
    }

    public class RdoAddressEntry : RdoProp, RDOAddressEntry
    {
        readonly AddressEntry entry;
        internal RdoAddressEntry(AddressEntry entry) : base(Reader(entry.PropertyAccessor)) { this.entry = entry; }
        public override string EntryID => entry.ID;
        public string Name => entry.Name;
        public string Address => entry.Address;
        public string Type => entry.Type;
        public string SMTPAddress => (entry as OutlookAddressEntry)?.SmtpAddress ?? entry.Address;
        public string BusinessTelephoneNumber => (entry as ExchangeUser)?.BusinessTelephoneNumber ?? "";
        public string MobileTelephoneNumber => (entry as ExchangeUser)?.MobileTelephoneNumber ?? "";
        public string HomeTelephoneNumber => (entry as OutlookAddressEntry)?.HomeTelephoneNumber ?? "";
    }

    public class RdoNickName : RDONickName
    {
        readonly AddressEntry entry;
        internal RdoNickName(AddressEntry entry) { this.entry = entry; }
        public string DisplayAs => entry.Name;
        public string SMTPAddress => (entry as OutlookAddressEntry)?.SmtpAddress ?? entry.Address;
        public RDOAddressEntry GetAddressEntry() => new RdoAddressEntry(entry);
    }

    /// <summary>The session's nickname (autocomplete) cache.</summary>
    public class RdoNicknames : ComList<RDONickName>, RDONicknames
    {
        internal RdoNicknames(OutlookSession session)
            : base(n => n.DisplayAs, session.Nicknames.Select(e => (RDONickName)new RdoNickName(e)).ToList()) { }
        RDONickName RDONicknames.this[object Index] => Get(Index);
    }

    public class RdoFolder : RdoProp, RDOFolder
    {
        readonly MAPIFolder folder;
        /// <summary>
        /// The reader always gives null, so every property tag read on a folder throws
        /// MAPI_E_NOT_FOUND. A Redemption folder exposes its MAPI properties.
        /// </summary>
        internal RdoFolder(MAPIFolder folder) : base(name => null) { this.folder = folder; }
        public override string EntryID => folder.EntryID;
        public string Name => folder.Name;
        public RDOItems Items => new RdoItems(folder.Items);
    }

    public class RdoItems : RDOItems
    {
        readonly Items items;
        internal RdoItems(Items items) { this.items = items; }
        public int Count => items.Count;
        public object this[object Index] => RdoSession.Wrap(items[Index]);
        /// <summary>
        /// Items that are neither appointments nor contacts are skipped, so this can yield fewer
        /// than Count. Redemption enumerates every item.
        /// </summary>
        public IEnumerator GetEnumerator() => items.Cast<object>().Where(i => i is OutlookAppointment || i is OutlookContact)
            .Select(RdoSession.Wrap).ToList().GetEnumerator();
    }

    public class RdoAppointmentItem : RdoProp, RDOAppointmentItem
    {
        readonly OutlookAppointment appointment;
        internal RdoAppointmentItem(OutlookAppointment appointment) : base(Reader(appointment.PropertyAccessor)) { this.appointment = appointment; }
        public override string EntryID => appointment.EntryID;
        public string Subject { get => appointment.Subject; set => appointment.Subject = value; }
        public RDOAddressEntry Sender => new RdoAddressEntry(appointment.GetOrganizer());
        /// <summary>When set, the next Save sends the update to every attendee (the attendees' response is reset).</summary>
        public bool ForceUpdateToAllAttendees { get; set; }
        public override void Save()
        {
            appointment.Save();
            if (!ForceUpdateToAllAttendees) return;
            foreach (OutlookRecipient attendee in appointment.Recipients) attendee.MeetingResponseStatus = OlResponseStatus.olResponseNotResponded;
        }
    }

    public class RdoContactItem : RdoProp, RDOContactItem
    {
        readonly OutlookContact contact;
        internal RdoContactItem(OutlookContact contact) : base(Reader(contact.PropertyAccessor)) { this.contact = contact; }
        public override string EntryID => contact.EntryID;
        public string Email1Address => contact.Email1Address;
        public string Email2Address => contact.Email2Address;
        public string Email3Address => contact.Email3Address;
        public string BusinessTelephoneNumber => contact.BusinessTelephoneNumber;
        public string MobileTelephoneNumber => contact.MobileTelephoneNumber;
        public string HomeTelephoneNumber => contact.HomeTelephoneNumber;
        public string OtherTelephoneNumber => contact.OtherTelephoneNumber;
    }
}

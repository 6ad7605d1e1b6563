// Stand-in for Redemption (the RDO library over Extended MAPI): the interfaces the add-ins call.
using System;
using System.Collections;

namespace Redemption
{
    public interface _MAPIProp
    {
        string EntryID { get; }
        /// <summary>A MAPI property by its tag (e.g. 0x3A08001F); throws if the object has none.</summary>
        object this[object PropTag] { get; }
        void Save();
    }

    /// <summary>The part of the session the add-in's embedded interop type declares.</summary>
    public interface IRDOSession
    {
        object MAPIOBJECT { get; set; }
        RDOAddressBook AddressBook { get; }
        RDONicknames GetNicknames(object ProfileOrFileName = null);
        object ParentWindow { get; set; }
    }
    public interface RDOSession : IRDOSession
    {
        RDOAddressEntry CurrentUser { get; }
        RDOAddressEntry GetAddressEntryFromID(string EntryID, object Flags = null);
        RDOFolder GetDefaultFolder(rdoDefaultFolders FolderType);
        /// <summary>The RDO object for an Outlook item (RDOAppointmentItem, RDOContactItem, RDOMail).</summary>
        object GetRDOObjectFromOutlookObject(object OutlookObject, object Flags = null);
    }

    public interface IRDOAddressBook : _MAPIProp
    {
        RDOAddressEntry ResolveName(string Name, object ShowDialog = null, object ParentWnd = null);
    }
    public interface RDOAddressBook : IRDOAddressBook { }

    public interface RDOAddressEntry : _MAPIProp
    {
        string Name { get; }
        string Address { get; }
        string SMTPAddress { get; }
        /// <summary>"EX" or "SMTP".</summary>
        string Type { get; }
        string BusinessTelephoneNumber { get; }
        string MobileTelephoneNumber { get; }
        string HomeTelephoneNumber { get; }
    }

    public interface RDONickName
    {
        string DisplayAs { get; }
        string SMTPAddress { get; }
        RDOAddressEntry GetAddressEntry();
    }
    public interface RDONicknames : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index.</summary>
        RDONickName this[object Index] { get; }
    }

    public enum rdoDefaultFolders
    {
        olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10, olFolderTasks = 13
    }
    public interface RDOFolder : _MAPIProp
    {
        string Name { get; }
        RDOItems Items { get; }
    }
    public interface RDOItems : IEnumerable
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    public interface RDOAppointmentItem : _MAPIProp
    {
        string Subject { get; set; }
        RDOAddressEntry Sender { get; }
        bool ForceUpdateToAllAttendees { get; set; }
    }
    public interface RDOContactItem : _MAPIProp
    {
        string Email1Address { get; }
        string Email2Address { get; }
        string Email3Address { get; }
        string BusinessTelephoneNumber { get; }
        string MobileTelephoneNumber { get; }
        string HomeTelephoneNumber { get; }
        string OtherTelephoneNumber { get; }
    }
}

// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook): the interfaces the add-ins call.
using System;
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Declares only a small part of the interop's application members; calls the interop has, such
    /// as Quit, CopyFile or AdvancedSearch, don't compile against this stub.
    /// </summary>
    public interface _Application
    {
        NameSpace Session { get; }
        string Version { get; }
        Explorers Explorers { get; }
        Inspectors Inspectors { get; }
        NameSpace GetNamespace(string Type);
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
        object CreateItem(OlItemType ItemType);
    }
    /// <summary>
    /// ApplicationEvents_11_Event declares no events in this stub, so the interop's application
    /// events, such as ItemSend, NewMail, Startup and Quit, cannot be subscribed here.
    /// </summary>
    public interface Application : _Application, ApplicationEvents_11_Event { }

    public interface _NameSpace
    {
        Application Application { get; }
        NameSpace Session { get; }
        Recipient CurrentUser { get; }
        bool Offline { get; }
        OlExchangeConnectionMode ExchangeConnectionMode { get; }
        object MAPIOBJECT { get; }
        Stores Stores { get; }
        Store DefaultStore { get; }
        AddressLists AddressLists { get; }
        AddressList GetGlobalAddressList();
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        AddressEntry GetAddressEntryFromID(string ID);
        Recipient CreateRecipient(string RecipientName);
        object GetItemFromID(string EntryIDItem, object EntryIDStore = null);
    }
    public interface NameSpace : _NameSpace { }

    public interface MAPIFolder
    {
        string Name { get; }
        string EntryID { get; }
        string StoreID { get; }
        Items Items { get; }
        Folders Folders { get; }
        object Parent { get; }
    }
    public interface Folder : MAPIFolder { }
    public interface Folders : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index or folder name.</summary>
        MAPIFolder this[object Index] { get; }
        MAPIFolder Add(string Name, object Type = null);
    }

    /// <summary>
    /// Lacks members the interop's Items has, such as Add, GetFirst, GetNext, Remove and
    /// IncludeRecurrences, so code walking or filling a folder that way won't compile here.
    /// </summary>
    public interface _Items : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index.</summary>
        object this[object Index] { get; }
        Items Restrict(string Filter);
        object Find(string Filter);
        void Sort(string Property, object Descending = null);
    }
    public interface Items : _Items { }

    public interface _Explorer
    {
        Application Application { get; }
        NameSpace Session { get; }
        MAPIFolder CurrentFolder { get; set; }
        Selection Selection { get; }
        void Close();
    }
    public interface Explorer : _Explorer, ExplorerEvents_10_Event { }
    public interface _Explorers : IEnumerable
    {
        int Count { get; }
        Explorer this[object Index] { get; }
    }
    public interface Explorers : _Explorers, ExplorersEvents_Event { }

    public interface _Inspector
    {
        Application Application { get; }
        NameSpace Session { get; }
        object CurrentItem { get; }
        Microsoft.Office.Core.CommandBars CommandBars { get; }
        void Close(OlInspectorClose SaveMode);
    }
    public interface Inspector : _Inspector, InspectorEvents_10_Event { }
    public interface _Inspectors : IEnumerable
    {
        int Count { get; }
        Inspector this[object Index] { get; }
    }
    public interface Inspectors : _Inspectors, InspectorsEvents_Event { }

    public interface Selection : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index.</summary>
        object this[object Index] { get; }
    }

    /// <summary>What every Outlook item offers.</summary>
    public interface ItemBase
    {
        Application Application { get; }
        NameSpace Session { get; }
        object Parent { get; }
        string EntryID { get; }
        string MessageClass { get; }
        string Subject { get; set; }
        string Body { get; set; }
        UserProperties UserProperties { get; }
        ItemProperties ItemProperties { get; }
        PropertyAccessor PropertyAccessor { get; }
        Attachments Attachments { get; }
        void Save();
        void Delete();
    }

    /// <summary>
    /// The interop's item interfaces derive from no shared base; each declares these members
    /// itself. A cast from a real Outlook item to ItemBase therefore has no counterpart outside
    /// this stub.
    /// </summary>
    public interface _ContactItem : ItemBase
    {
        string FullName { get; set; }
        string FirstName { get; set; }
        string MiddleName { get; set; }
        string LastName { get; set; }
        string NickName { get; set; }
        string IMAddress { get; set; }
        string Email1Address { get; set; }
        string Email1AddressType { get; set; }
        string Email1DisplayName { get; set; }
        string Email2Address { get; set; }
        string Email2AddressType { get; set; }
        string Email2DisplayName { get; set; }
        string Email3Address { get; set; }
        string Email3AddressType { get; set; }
        string Email3DisplayName { get; set; }
        string AssistantTelephoneNumber { get; set; }
        string BusinessTelephoneNumber { get; set; }
        string Business2TelephoneNumber { get; set; }
        string CallbackTelephoneNumber { get; set; }
        string CarTelephoneNumber { get; set; }
        string CompanyMainTelephoneNumber { get; set; }
        string HomeTelephoneNumber { get; set; }
        string Home2TelephoneNumber { get; set; }
        string ISDNNumber { get; set; }
        string MobileTelephoneNumber { get; set; }
        string OtherTelephoneNumber { get; set; }
        string PagerNumber { get; set; }
        string PrimaryTelephoneNumber { get; set; }
        string RadioTelephoneNumber { get; set; }
        void Close(OlInspectorClose SaveMode);
    }
    public interface ContactItem : _ContactItem, ItemEvents_10_Event { }

    public interface _MailItem : ItemBase
    {
        AddressEntry Sender { get; set; }
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
        bool Sent { get; }
        Recipients Recipients { get; }
        void Send();
        void Close(OlInspectorClose SaveMode);
    }
    public interface MailItem : _MailItem, ItemEvents_10_Event { }

    public interface _AppointmentItem : ItemBase
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
        DateTime StartInStartTimeZone { get; set; }
        DateTime EndInEndTimeZone { get; set; }
        TimeZone StartTimeZone { get; set; }
        TimeZone EndTimeZone { get; set; }
        int Duration { get; set; }
        DateTime ReminderTime { get; set; }
        string Location { get; set; }
        string Organizer { get; }
        OlMeetingStatus MeetingStatus { get; set; }
        OlRecurrenceState RecurrenceState { get; }
        bool IsRecurring { get; }
        Recipients Recipients { get; }
        Account SendUsingAccount { get; set; }
        AddressEntry GetOrganizer();
        RecurrencePattern GetRecurrencePattern();
        void Send();
        void Close(OlInspectorClose SaveMode);
    }
    public interface AppointmentItem : _AppointmentItem, ItemEvents_10_Event { }

    public interface _MeetingItem : ItemBase
    {
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
        Recipients Recipients { get; }
        void Close(OlInspectorClose SaveMode);
    }
    public interface MeetingItem : _MeetingItem, ItemEvents_10_Event { }

    public interface _TaskItem : ItemBase
    {
        string Delegator { get; }
        string Owner { get; set; }
        Recipients Recipients { get; }
        void Close(OlInspectorClose SaveMode);
    }
    public interface TaskItem : _TaskItem, ItemEvents_10_Event { }
    public interface _TaskRequestItem : ItemBase { TaskItem GetAssociatedTask(bool AddToTaskList); }
    public interface TaskRequestItem : _TaskRequestItem, ItemEvents_10_Event { }
    public interface _TaskRequestAcceptItem : ItemBase { TaskItem GetAssociatedTask(bool AddToTaskList); }
    public interface TaskRequestAcceptItem : _TaskRequestAcceptItem, ItemEvents_10_Event { }
    public interface _TaskRequestDeclineItem : ItemBase { TaskItem GetAssociatedTask(bool AddToTaskList); }
    public interface TaskRequestDeclineItem : _TaskRequestDeclineItem, ItemEvents_10_Event { }
    public interface _TaskRequestUpdateItem : ItemBase { TaskItem GetAssociatedTask(bool AddToTaskList); }
    public interface TaskRequestUpdateItem : _TaskRequestUpdateItem, ItemEvents_10_Event { }
    public interface _ReportItem : ItemBase { }
    public interface ReportItem : _ReportItem, ItemEvents_10_Event { }
    public interface _PostItem : ItemBase
    {
        string SenderName { get; }
        string SenderEmailAddress { get; }
    }
    public interface PostItem : _PostItem, ItemEvents_10_Event { }
    public interface _NoteItem : ItemBase { }
    public interface NoteItem : _NoteItem { }
    public interface _JournalItem : ItemBase
    {
        Recipients Recipients { get; }
    }
    public interface JournalItem : _JournalItem, ItemEvents_10_Event { }

    public interface Recipient
    {
        Application Application { get; }
        NameSpace Session { get; }
        string Name { get; }
        string Address { get; }
        string EntryID { get; }
        int Index { get; }
        int Type { get; set; }
        bool Resolved { get; }
        bool Sendable { get; set; }
        OlResponseStatus MeetingResponseStatus { get; }
        AddressEntry AddressEntry { get; set; }
        PropertyAccessor PropertyAccessor { get; }
        bool Resolve();
        void Delete();
    }
    public interface Recipients : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index or name.</summary>
        Recipient this[object Index] { get; }
        Recipient Add(string Name);
        void Remove(int Index);
        bool ResolveAll();
    }

    public interface AddressEntry
    {
        Application Application { get; }
        NameSpace Session { get; }
        string Name { get; set; }
        string Address { get; set; }
        string ID { get; }
        string Type { get; set; }
        OlAddressEntryUserType AddressEntryUserType { get; }
        OlDisplayType DisplayType { get; }
        /// <summary>The members of a distribution list; null for others.</summary>
        AddressEntries Members { get; }
        PropertyAccessor PropertyAccessor { get; }
        ExchangeUser GetExchangeUser();
        ContactItem GetContact();
    }
    public interface _ExchangeUser : AddressEntry
    {
        string PrimarySmtpAddress { get; }
        string BusinessTelephoneNumber { get; set; }
        string MobileTelephoneNumber { get; set; }
    }
    public interface ExchangeUser : _ExchangeUser { }
    public interface AddressEntries : IEnumerable
    {
        int Count { get; }
        AddressEntry this[object Index] { get; }
    }
    public interface AddressList
    {
        string Name { get; }
        AddressEntries AddressEntries { get; }
    }
    public interface AddressLists : IEnumerable
    {
        int Count { get; }
        AddressList this[object Index] { get; }
    }

    public interface UserProperty
    {
        string Name { get; }
        OlUserPropertyType Type { get; }
        object Value { get; set; }
        void Delete();
    }
    public interface UserProperties : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index or name.</summary>
        UserProperty this[object Index] { get; }
        UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null);
        UserProperty Find(string Name, object Custom = null);
        void Remove(int Index);
    }
    public interface ItemProperty
    {
        string Name { get; }
        object Value { get; set; }
    }
    public interface ItemProperties : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index or name.</summary>
        ItemProperty this[object Index] { get; }
    }
    /// <summary>
    /// Only GetProperty and BinaryToString are declared; the interop's PropertyAccessor also has
    /// SetProperty, GetProperties, DeleteProperty, StringToBinary and the UTC/local time
    /// conversions.
    /// </summary>
    public interface _PropertyAccessor
    {
        object GetProperty(string SchemaName);
        string BinaryToString(object Value);
    }
    public interface PropertyAccessor : _PropertyAccessor { }

    public interface Attachment
    {
        string DisplayName { get; set; }
        string FileName { get; }
        int Index { get; }
        OlAttachmentType Type { get; }
        PropertyAccessor PropertyAccessor { get; }
        void SaveAsFile(string Path);
        void Delete();
    }
    public interface Attachments : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index.</summary>
        Attachment this[object Index] { get; }
        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
        void Remove(int Index);
    }

    public interface RecurrencePattern
    {
        OlRecurrenceType RecurrenceType { get; set; }
        OlDaysOfWeek DayOfWeekMask { get; set; }
        int DayOfMonth { get; set; }
        int MonthOfYear { get; set; }
        int Instance { get; set; }
        int Interval { get; set; }
        int Occurrences { get; set; }
        bool NoEndDate { get; set; }
        DateTime PatternEndDate { get; set; }
        AppointmentItem GetOccurrence(DateTime StartDate);
    }

    public interface TimeZone
    {
        string ID { get; }
        string Name { get; }
        /// <summary>Minutes to add to the zone's standard time to get UTC.</summary>
        int Bias { get; }
    }

    public interface Store
    {
        string DisplayName { get; }
        string StoreID { get; }
        string FilePath { get; }
        bool IsCachedExchange { get; }
        bool IsDataFileStore { get; }
        MAPIFolder GetRootFolder();
    }
    public interface Stores : IEnumerable
    {
        int Count { get; }
        Store this[object Index] { get; }
    }

    public interface Account
    {
        string DisplayName { get; }
        string SmtpAddress { get; }
    }
}

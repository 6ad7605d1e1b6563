// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): in-memory address entries, recipients, accounts and time zones.
using System;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    /// <summary>An address book entry: an Exchange user ("EX"), an SMTP address, or one of a contact's e-mail addresses.</summary>
    public class OutlookAddressEntry : ExchangeUser
    {
        readonly OutlookSession session;
        readonly OutlookContact contact;
        readonly int emailIndex;
        string business, mobile, home;

        OutlookAddressEntry(OutlookSession session, string name, string type, string address, OlAddressEntryUserType userType)
        {
            this.session = session;
            Name = name;
            Type = type;
            Address = address;
            AddressEntryUserType = userType;
            PropertyAccessor = new OutlookPropertyAccessor(MapiProperty);
        }

        internal OutlookAddressEntry(OutlookContact contact, int emailIndex, string name, string type, string address)
            : this(contact.session, name, type, address, OlAddressEntryUserType.olOutlookContactAddressEntry)
        {
            this.contact = contact;
            this.emailIndex = emailIndex;
            ID = contact.EntryID + "C" + emailIndex;
        }

        /// <summary>An Exchange user: Address is its Exchange (X.500) address, PrimarySmtpAddress its e-mail address.</summary>
        public static OutlookAddressEntry ExchangeUser(OutlookSession session, string name, string smtpAddress) =>
            new OutlookAddressEntry(session, name, "EX", "/o=Organization/ou=Exchange Administrative Group/cn=Recipients/cn="
                + smtpAddress.Split('@')[0], OlAddressEntryUserType.olExchangeUserAddressEntry) { primarySmtp = smtpAddress };

        /// <summary>
        /// One-off ids here are this prefix followed by the UTF-8 bytes of the address in hex, e.g.
        /// "a@b" gives the prefix plus "614062". MAPI's own one-off entry ids use a different
        /// binary layout that also carries the display name and address type, so FromOneOffID
        /// returns null for ids taken from real Outlook.
        /// </summary>
        const string OneOffPrefix = "00000000812B1F";

        /// <summary>An address typed in that is in no address book: its entry id holds the address itself.</summary>
        internal static OutlookAddressEntry OneOff(OutlookSession session, string smtpAddress) =>
            new OutlookAddressEntry(session, smtpAddress, "SMTP", smtpAddress, OlAddressEntryUserType.olSmtpAddressEntry)
            { ID = OneOffPrefix + BitConverter.ToString(System.Text.Encoding.UTF8.GetBytes(smtpAddress)).Replace("-", "") };

        internal static OutlookAddressEntry FromOneOffID(OutlookSession session, string id) => !id.StartsWith(OneOffPrefix) ? null
            : OneOff(session, System.Text.Encoding.UTF8.GetString(OutlookPropertyAccessor.StringToBinary(id.Substring(OneOffPrefix.Length))));

        /// <summary>A plain Internet address.</summary>
        public static OutlookAddressEntry Smtp(OutlookSession session, string name, string smtpAddress) =>
            new OutlookAddressEntry(session, name, "SMTP", smtpAddress, OlAddressEntryUserType.olSmtpAddressEntry);

        string primarySmtp;
        public Application Application => session.Application;
        public NameSpace Session => session;
        public string Name { get; set; }
        public string Address { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Each entry gets a new random id when it is built, so two entries built for the same user
        /// have different IDs; Outlook gives an address entry a stable id.
        /// </summary>
        public string ID { get; private set; } = "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant();
        public OlAddressEntryUserType AddressEntryUserType { get; }
        /// <summary>Host side: olDistList/olPrivateDistList for a list.</summary>
        public OlDisplayType DisplayType { get; set; } = OlDisplayType.olUser;
        /// <summary>Host side: the members of a distribution list (DisplayType olDistList/olPrivateDistList).</summary>
        public System.Collections.Generic.List<OutlookAddressEntry> MemberList { get; } = new System.Collections.Generic.List<OutlookAddressEntry>();
        public AddressEntries Members => DisplayType == OlDisplayType.olUser ? null : new OutlookAddressEntries(MemberList);
        public PropertyAccessor PropertyAccessor { get; }
        public string PrimarySmtpAddress => primarySmtp ?? (Type == "SMTP" ? Address : string.Empty);
        public string BusinessTelephoneNumber { get => contact?.BusinessTelephoneNumber ?? business ?? ""; set => business = value; }
        public string MobileTelephoneNumber { get => contact?.MobileTelephoneNumber ?? mobile ?? ""; set => mobile = value; }
        public string HomeTelephoneNumber { get => contact?.HomeTelephoneNumber ?? home ?? ""; set => home = value; }

        /// <summary>The e-mail address mail to this entry goes to.</summary>
        public string SmtpAddress => Type == "EX" ? PrimarySmtpAddress : Address;

        public ExchangeUser GetExchangeUser() =>
            primarySmtp != null || AddressEntryUserType == OlAddressEntryUserType.olExchangeRemoteUserAddressEntry ? this : null;

        public ContactItem GetContact() => contact ?? session.ContactEntries().FirstOrDefault(e =>
            string.Equals(e.Address, SmtpAddress, StringComparison.OrdinalIgnoreCase))?.contact;

        internal object MapiProperty(int id)
        {
            switch (id)
            {
                case 0x3001: return Name;
                case 0x3002: return Type;
                case 0x3003: return Address;
                case 0x39FE: return SmtpAddress;
                case 0x0FFF: return ID;
                case 0x3A08: return BusinessTelephoneNumber;
                case 0x3A1C: return MobileTelephoneNumber;
                case 0x3A09: return HomeTelephoneNumber;
                default: return contact?.MapiPropertyOf(id);
            }
        }
    }

    public class OutlookRecipient : Recipient
    {
        readonly OutlookSession session;
        readonly string name;
        AddressEntry entry;

        internal OutlookRecipient(OutlookSession session, string name)
        {
            this.session = session;
            this.name = name;
            PropertyAccessor = new OutlookPropertyAccessor(MapiProperty);
        }

        internal OutlookRecipient(OutlookSession session, AddressEntry entry) : this(session, entry.Name) { this.entry = entry; }

        internal OutlookRecipients Owner { get; set; }
        public Application Application => session.Application;
        public NameSpace Session => session;
        public string Name => entry?.Name ?? name;
        public string Address => entry?.Address ?? string.Empty;
        public string EntryID => entry?.ID ?? string.Empty;
        public int Index => Owner == null ? 0 : Owner.ToList().IndexOf(this) + 1;
        /// <summary>1 = To/required attendee, 2 = Cc/optional, 3 = Bcc/resource.</summary>
        public int Type { get; set; } = 1;
        public bool Resolved => entry != null;
        public bool Sendable { get; set; } = true;
        /// <summary>Host side: the attendee's answer to a meeting request.</summary>
        public OlResponseStatus MeetingResponseStatus { get; set; } = OlResponseStatus.olResponseNone;
        public AddressEntry AddressEntry { get => entry; set => entry = value; }
        public PropertyAccessor PropertyAccessor { get; }

        /// <summary>Looks the name up in the address book and the contacts; a bare e-mail address resolves to an SMTP entry.</summary>
        public bool Resolve()
        {
            if (entry == null) entry = session.Resolve(name);
            return entry != null;
        }

        public void Delete() => Owner?.Remove(this);

        object MapiProperty(int id) => entry == null ? (id == 0x3001 ? name : null)
            : entry is OutlookAddressEntry e ? e.MapiProperty(id)
            : id == 0x3001 ? entry.Name : id == 0x3003 ? entry.Address : id == 0x0FFF ? entry.ID : null;
    }

    public class OutlookRecipients : ComList<Recipient>, Recipients
    {
        readonly OutlookSession session;
        internal OutlookRecipients(OutlookSession session) : base(r => r.Name) { this.session = session; }
        Recipient Recipients.this[object Index] => Get(Index);

        public Recipient Add(string Name) => Add(new OutlookRecipient(session, Name));

        /// <summary>Host side: adds a recipient for a known address entry (already resolved).</summary>
        public Recipient Add(AddressEntry entry) => Add(new OutlookRecipient(session, entry));

        OutlookRecipient Add(OutlookRecipient recipient)
        {
            recipient.Owner = this;
            base.Add(recipient);
            return recipient;
        }

        public void Remove(int Index) => RemoveAt(Index);
        /// <summary>
        /// All stops at the first recipient that fails to resolve, so the recipients after it are
        /// not tried; Outlook's ResolveAll attempts every recipient and returns whether all were
        /// resolved.
        /// </summary>
        public bool ResolveAll() => this.All(r => r.Resolve());
        /// <summary>The recipients' names as Outlook shows them ("a; b").</summary>
        public override string ToString() => string.Join("; ", this.Select(r => r.Name));
    }

    public class OutlookAccount : Account
    {
        public OutlookAccount(string displayName, string smtpAddress)
        {
            DisplayName = displayName;
            SmtpAddress = smtpAddress;
        }
        public string DisplayName { get; }
        public string SmtpAddress { get; }
    }

    public class OutlookTimeZone : TimeZone
    {
        public OutlookTimeZone(TimeZoneInfo zone) { Zone = zone; }
        public TimeZoneInfo Zone { get; }
        public string ID => Zone.Id;
        public string Name => Zone.DisplayName;
        public int Bias => -(int)Zone.BaseUtcOffset.TotalMinutes;
    }
}

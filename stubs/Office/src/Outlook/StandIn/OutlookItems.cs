// Stand-in for Outlook (Microsoft.Office.Interop.Outlook): the in-memory contacts, mails, appointments, meeting requests and tasks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook.StandIn
{
    public class OutlookContact : OutlookItem, ContactItem
    {
        public OutlookContact(OutlookSession session) : base(session) { }
        public override string MessageClass => "IPM.Contact";
        /// <summary>"First Middle Last" unless set.</summary>
        public string FullName
        {
            get => Get(string.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(s => s.Length > 0)));
            set => Set(value);
        }
        public string FirstName { get => Get(""); set => Set(value); }
        public string MiddleName { get => Get(""); set => Set(value); }
        public string LastName { get => Get(""); set => Set(value); }
        public string NickName { get => Get(""); set => Set(value); }
        public string CompanyName { get => Get(""); set => Set(value); }
        public string IMAddress { get => Get(""); set => Set(value); }
        public string Email1Address { get => Get(""); set => Set(value); }
        public string Email1AddressType { get => Get(Email1Address.Length > 0 ? "SMTP" : ""); set => Set(value); }
        public string Email1DisplayName { get => Get(Email1Address.Length > 0 ? FullName + " (" + Email1Address + ")" : ""); set => Set(value); }
        public string Email2Address { get => Get(""); set => Set(value); }
        public string Email2AddressType { get => Get(Email2Address.Length > 0 ? "SMTP" : ""); set => Set(value); }
        public string Email2DisplayName { get => Get(Email2Address.Length > 0 ? FullName + " (" + Email2Address + ")" : ""); set => Set(value); }
        public string Email3Address { get => Get(""); set => Set(value); }
        public string Email3AddressType { get => Get(Email3Address.Length > 0 ? "SMTP" : ""); set => Set(value); }
        public string Email3DisplayName { get => Get(Email3Address.Length > 0 ? FullName + " (" + Email3Address + ")" : ""); set => Set(value); }
        public string AssistantTelephoneNumber { get => Get(""); set => Set(value); }
        public string BusinessTelephoneNumber { get => Get(""); set => Set(value); }
        public string Business2TelephoneNumber { get => Get(""); set => Set(value); }
        public string CallbackTelephoneNumber { get => Get(""); set => Set(value); }
        public string CarTelephoneNumber { get => Get(""); set => Set(value); }
        public string CompanyMainTelephoneNumber { get => Get(""); set => Set(value); }
        public string HomeTelephoneNumber { get => Get(""); set => Set(value); }
        public string Home2TelephoneNumber { get => Get(""); set => Set(value); }
        public string ISDNNumber { get => Get(""); set => Set(value); }
        public string MobileTelephoneNumber { get => Get(""); set => Set(value); }
        public string OtherTelephoneNumber { get => Get(""); set => Set(value); }
        public string PagerNumber { get => Get(""); set => Set(value); }
        public string PrimaryTelephoneNumber { get => Get(""); set => Set(value); }
        public string RadioTelephoneNumber { get => Get(""); set => Set(value); }

        /// <summary>The address entries of the contact's e-mail addresses (Email1..3), as the Contacts address list shows them.</summary>
        internal IEnumerable<OutlookAddressEntry> EmailEntries()
        {
            if (EntryID.Length == 0) yield break;
            string[] addresses = { Email1Address, Email2Address, Email3Address };
            string[] types = { Email1AddressType, Email2AddressType, Email3AddressType };
            string[] names = { Email1DisplayName, Email2DisplayName, Email3DisplayName };
            for (int i = 0; i < 3; i++)
                if (addresses[i].Length > 0) yield return new OutlookAddressEntry(this, i + 1, names[i], types[i], addresses[i]);
        }

        internal object MapiPropertyOf(int id) => MapiProperty(id);

        protected override object MapiProperty(int id)
        {
            switch (id)
            {
                case 0x3001: return FullName;
                case 0x3A08: return BusinessTelephoneNumber;
                case 0x3A1B: return Business2TelephoneNumber;
                case 0x3A09: return HomeTelephoneNumber;
                case 0x3A2F: return Home2TelephoneNumber;
                case 0x3A1C: return MobileTelephoneNumber;
                case 0x3A1F: return OtherTelephoneNumber;
                case 0x3A1A: return PrimaryTelephoneNumber;
                case 0x3A02: return CallbackTelephoneNumber;
                case 0x3A1E: return CarTelephoneNumber;
                case 0x3A21: return PagerNumber;
                case 0x3A1D: return RadioTelephoneNumber;
                case 0x3A2D: return ISDNNumber;
                case 0x3A2E: return AssistantTelephoneNumber;
                case 0x3A57: return CompanyMainTelephoneNumber;
                default: return base.MapiProperty(id);
            }
        }
    }

    public class OutlookMail : OutlookItem, MailItem
    {
        public OutlookMail(OutlookSession session) : base(session)
        {
            Recipients = new OutlookRecipients(session);
        }
        public override string MessageClass => "IPM.Note";
        /// <summary>Who sent it (host side for received mail); the current user for mail made here.</summary>
        public AddressEntry Sender { get => Get(Sent ? null : session.CurrentUser.AddressEntry); set => Set(value); }
        public string SenderName => Sender?.Name ?? "";
        public string SenderEmailAddress => Sender?.Address ?? "";
        public string SenderEmailType => Sender?.Type ?? "";
        /// <summary>Host side: true for received or sent mail.</summary>
        public bool Sent { get => Get(false); set => Set(value); }
        public Recipients Recipients { get; }
        /// <summary>
        /// Setting adds each semicolon-separated name to Recipients without removing the ones
        /// already there, unlike Outlook, where setting To replaces the To recipients.
        /// </summary>
        public string To { get => Recipients.ToString(); set { foreach (string name in value.Split(';')) Recipients.Add(name.Trim()); } }

        /// <summary>Sends the mail: its recipients must resolve; it goes to Sent Items and they join the nickname cache.</summary>
        public void Send()
        {
            if (!Recipients.ResolveAll()) throw new COMException("Outlook does not recognize one or more names.");
            if (!RaiseSend()) return;
            Sent = true;
            foreach (Recipient recipient in Recipients)
                if (!session.Nicknames.Any(n => n.Address == recipient.Address)) session.Nicknames.Add(recipient.AddressEntry);
            session.application.CloseInspectorsOf(this);
            // The mail goes straight into Sent Items and the object stays usable. In Outlook the
            // mail passes through the Outbox, and the sent object can no longer be read.
            MoveTo((OutlookFolder)session.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
        }

        protected override object MapiProperty(int id)
        {
            switch (id)
            {
                case 0x0C1A: return SenderName;
                case 0x0C1F: return SenderEmailAddress;
                case 0x5D01: return (Sender as OutlookAddressEntry)?.SmtpAddress ?? SenderEmailAddress;
                case 0x0041: return Sender == null ? null : OutlookPropertyAccessor.StringToBinary(Sender.ID);
                default: return base.MapiProperty(id);
            }
        }
    }

    /// <summary>A meeting request, answer or cancellation received for an appointment.</summary>
    public class OutlookMeeting : OutlookItem, MeetingItem
    {
        readonly OutlookAppointment appointment;
        readonly string messageClass;

        /// <summary>Host side: a meeting message about the appointment, from its organizer (class "IPM.Schedule.Meeting.Request"...).</summary>
        public OutlookMeeting(OutlookSession session, OutlookAppointment appointment, string messageClass = "IPM.Schedule.Meeting.Request")
            : base(session)
        {
            this.appointment = appointment;
            this.messageClass = messageClass;
            Recipients = new OutlookRecipients(session);
            Subject = appointment.Subject;
            Sender = appointment.GetOrganizer();
        }
        public override string MessageClass => messageClass;
        public AddressEntry Sender { get; set; }
        public string SenderName => Sender?.Name ?? "";
        public string SenderEmailAddress => Sender?.Address ?? "";
        public string SenderEmailType => Sender?.Type ?? "";
        public Recipients Recipients { get; }

        /// <summary>The appointment the message is about; AddToCalendar puts it into the calendar if it is not there yet.</summary>
        public AppointmentItem GetAssociatedAppointment(bool AddToCalendar)
        {
            if (AddToCalendar && appointment.Parent == null) appointment.Save();
            return appointment;
        }

        protected override object MapiProperty(int id)
        {
            switch (id)
            {
                case 0x0C1A: return SenderName;
                case 0x0C1F: return SenderEmailAddress;
                case 0x5D01: return (Sender as OutlookAddressEntry)?.SmtpAddress ?? SenderEmailAddress;
                case 0x0041: return Sender == null ? null : OutlookPropertyAccessor.StringToBinary(Sender.ID);
                default: return base.MapiProperty(id);
            }
        }
    }

    public class OutlookAppointment : OutlookItem, AppointmentItem
    {
        OutlookRecurrencePattern pattern;
        readonly OutlookAppointment master;
        readonly DateTime originalStart;

        public OutlookAppointment(OutlookSession session) : base(session)
        {
            Recipients = new OutlookRecipients(session);
            DateTime now = DateTime.Now;
            Start = now.Date.AddHours(now.Hour + 1);
            End = Start.AddMinutes(30);
        }

        OutlookAppointment(OutlookAppointment master, DateTime start) : this(master.session)
        {
            this.master = master;
            originalStart = start;
            EntryID = master.EntryID;
            Parent = master.Parent;
            Subject = master.Subject;
            Body = master.Body;
            Location = master.Location;
            organizer = master.organizer;
            MeetingStatus = master.MeetingStatus;
            foreach (Recipient r in master.Recipients) ((OutlookRecipients)Recipients).Add(r.AddressEntry ?? session.Resolve(r.Name));
            Start = start;
            End = start + (master.End - master.Start);
        }

        public override string MessageClass => "IPM.Appointment";
        public DateTime Start { get => Get(DateTime.MinValue); set => Set(value); }
        public DateTime End { get => Get(DateTime.MinValue); set => Set(value); }
        public TimeZone StartTimeZone { get => Get<TimeZone>(new OutlookTimeZone(TimeZoneInfo.Local)); set => Set(value); }
        public TimeZone EndTimeZone { get => Get<TimeZone>(new OutlookTimeZone(TimeZoneInfo.Local)); set => Set(value); }
        /// <summary>Start as a time of StartTimeZone (Start is local time).</summary>
        public DateTime StartInStartTimeZone
        {
            get => TimeZoneInfo.ConvertTime(Start, TimeZoneInfo.Local, Zone(StartTimeZone));
            set => Start = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), Zone(StartTimeZone), TimeZoneInfo.Local);
        }
        public DateTime EndInEndTimeZone
        {
            get => TimeZoneInfo.ConvertTime(End, TimeZoneInfo.Local, Zone(EndTimeZone));
            set => End = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), Zone(EndTimeZone), TimeZoneInfo.Local);
        }
        static TimeZoneInfo Zone(TimeZone zone) => (zone as OutlookTimeZone)?.Zone ?? TimeZoneInfo.FindSystemTimeZoneById(zone.ID);
        /// <summary>Minutes from Start to End; setting it moves End.</summary>
        public int Duration { get => (int)(End - Start).TotalMinutes; set => End = Start.AddMinutes(value); }
        /// <summary>4501-01-01 (Outlook's "none") unless set.</summary>
        public DateTime ReminderTime { get => Get(new DateTime(4501, 1, 1)); set => Set(value); }
        public string Location { get => Get(""); set => Set(value); }
        public Recipients Recipients { get; }
        public Account SendUsingAccount
        {
            get => Get<Account>(new OutlookAccount(session.CurrentUser.Name, ((OutlookAddressEntry)session.CurrentUser.AddressEntry).SmtpAddress));
            set => Set(value);
        }
        public OlMeetingStatus MeetingStatus { get => Get(OlMeetingStatus.olNonMeeting); set => Set(value); }

        AddressEntry organizer;
        /// <summary>Host side: who organizes it (the current user unless set).</summary>
        public void SetOrganizer(AddressEntry entry) => organizer = entry;
        public string Organizer => GetOrganizer().Name;
        public AddressEntry GetOrganizer() => organizer ?? session.CurrentUser.AddressEntry;
        /// <summary>Organized when the current user organizes the meeting; else the user's answer (host side).</summary>
        public OlResponseStatus ResponseStatus
        {
            get => MeetingStatus == OlMeetingStatus.olNonMeeting ? OlResponseStatus.olResponseNone
                : GetOrganizer().ID == session.CurrentUser.AddressEntry.ID ? OlResponseStatus.olResponseOrganized
                : Get(OlResponseStatus.olResponseNotResponded);
            set => Set(value);
        }

        public bool IsRecurring => pattern != null || master != null;
        public OlRecurrenceState RecurrenceState => master != null
            ? (master.pattern.Exceptions.ContainsKey(originalStart) ? OlRecurrenceState.olApptException : OlRecurrenceState.olApptOccurrence)
            : pattern != null ? OlRecurrenceState.olApptMaster : OlRecurrenceState.olApptNotRecurring;

        /// <summary>The recurrence (makes the appointment recurring, weekly on its start day, as Outlook does).</summary>
        public RecurrencePattern GetRecurrencePattern()
        {
            if (master != null) return master.GetRecurrencePattern();
            return pattern ?? (pattern = new OutlookRecurrencePattern(this));
        }

        public void ClearRecurrencePattern() => pattern = null;

        internal OutlookAppointment Occurrence(DateTime start) =>
            pattern.Exceptions.TryGetValue(start, out OutlookAppointment changed) ? changed : new OutlookAppointment(this, start);

        /// <summary>Saving an occurrence makes it an exception of its series.</summary>
        protected override void Store()
        {
            if (master == null) base.Store();
            else master.pattern.Exceptions[originalStart] = this;
        }

        /// <summary>Sends the meeting request to the attendees: they must resolve; the appointment becomes a meeting and is saved.</summary>
        public void Send()
        {
            if (!Recipients.ResolveAll()) throw new COMException("Outlook does not recognize one or more names.");
            if (!RaiseSend()) return;
            if (MeetingStatus == OlMeetingStatus.olNonMeeting) MeetingStatus = OlMeetingStatus.olMeeting;
            // No meeting request is delivered to the attendees: the appointment is only marked a
            // meeting and saved. Outlook sends a request message to each attendee.
            Save();
            session.application.CloseInspectorsOf(this);
        }
    }

    public class OutlookRecurrencePattern : RecurrencePattern
    {
        readonly OutlookAppointment appointment;

        internal OutlookRecurrencePattern(OutlookAppointment appointment)
        {
            this.appointment = appointment;
            DayOfWeekMask = (OlDaysOfWeek)(1 << (int)appointment.Start.DayOfWeek);
            DayOfMonth = appointment.Start.Day;
            MonthOfYear = appointment.Start.Month;
            PatternStartDate = appointment.Start.Date;
        }

        public OlRecurrenceType RecurrenceType { get; set; } = OlRecurrenceType.olRecursWeekly;
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        /// <summary>The n-th (1..4, 5 = last) weekday of the month for MonthNth/YearNth.</summary>
        public int Instance { get; set; } = 1;
        public int Interval { get; set; } = 1;
        /// <summary>0: no count limit.</summary>
        public int Occurrences { get; set; }
        public bool NoEndDate { get; set; } = true;
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; } = new DateTime(4501, 1, 1);
        /// <summary>The occurrences changed on their own (saved), by their original start.</summary>
        internal Dictionary<DateTime, OutlookAppointment> Exceptions { get; } = new Dictionary<DateTime, OutlookAppointment>();

        /// <summary>The occurrence on that day (the time of day is the appointment's); throws if the pattern has none then.</summary>
        public AppointmentItem GetOccurrence(DateTime StartDate)
        {
            DateTime day = StartDate.Date;
            int n = 0;
            for (DateTime d = PatternStartDate.Date; d <= day; d = d.AddDays(1))
            {
                if (!NoEndDate && d > PatternEndDate.Date) break;
                if (!Matches(d)) continue;
                n++;
                if (!NoEndDate && Occurrences > 0 && n > Occurrences) break;
                if (d == day) return appointment.Occurrence(day + appointment.Start.TimeOfDay);
            }
            throw new COMException("You changed one of the recurrences of this item, and this instance no longer exists.");
        }

        bool Matches(DateTime d)
        {
            DateTime start = PatternStartDate.Date;
            bool weekday = (DayOfWeekMask & (OlDaysOfWeek)(1 << (int)d.DayOfWeek)) != 0;
            int months = (d.Year - start.Year) * 12 + d.Month - start.Month;
            switch (RecurrenceType)
            {
                case OlRecurrenceType.olRecursDaily: return (d - start).Days % Interval == 0;
                case OlRecurrenceType.olRecursWeekly:
                    return weekday && ((d.AddDays(-(int)d.DayOfWeek) - start.AddDays(-(int)start.DayOfWeek)).Days / 7) % Interval == 0;
                case OlRecurrenceType.olRecursMonthly: return d.Day == DayOfMonth && months % Interval == 0;
                case OlRecurrenceType.olRecursMonthNth: return weekday && NthWeekday(d) && months % Interval == 0;
                case OlRecurrenceType.olRecursYearly: return d.Month == MonthOfYear && d.Day == DayOfMonth && (d.Year - start.Year) % Math.Max(1, Interval / 12) == 0;
                // Interval is not checked, so a YearNth pattern matches every year. In Outlook,
                // Interval counts months, 12 per year, and spaces the years.
                case OlRecurrenceType.olRecursYearNth: return d.Month == MonthOfYear && weekday && NthWeekday(d);
                default: return false;
            }
        }

        bool NthWeekday(DateTime d) => Instance == 5 ? d.AddDays(7).Month != d.Month : (d.Day - 1) / 7 + 1 == Instance;
    }

    public class OutlookTask : OutlookItem, TaskItem
    {
        public OutlookTask(OutlookSession session) : base(session)
        {
            Recipients = new OutlookRecipients(session);
        }
        public override string MessageClass => "IPM.Task";
        /// <summary>Host side: who assigned the task (empty for an own task).</summary>
        public string Delegator { get => Get(""); set => Set(value); }
        public string Owner { get => Get(session.CurrentUser.Name); set => Set(value); }
        public Recipients Recipients { get; }
    }
}

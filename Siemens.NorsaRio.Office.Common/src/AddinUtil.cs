/*
 * Static helpers for an Outlook add-in: assembly metadata and install-path lookup, process and
 * session queries, discovery of cultures that have compiled resources, and a chain of Outlook
 * lookups that turn recipients, contacts and folders into addresses. The central path is
 * GetAppointmentOwnershipCode. It reads the calendar owner from the folder's store id through
 * GetFolderOwner and HexToString, and falls back to the active explorer's folder via
 * GetCalendarOwner. It then resolves the owner through the session, caching the entry id, and
 * compares lowercased addresses to classify the appointment. Shared static state is the Outlook
 * application set by the caller, the culture list built on first use, and the address-to-entry-id
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;
using PridaLor.Logger;
using System.Security.Principal;
using PridaLor.Connector;

using Outlook = Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Office.Resources;
using System.Text.RegularExpressions;

namespace Siemens.NorsaRio.Office.Common {
    public class AddinUtil {
        #region addin state

        public static bool CachedMode { get; set; }
        /// <summary>
        /// Must be assigned before GetAppointmentOwnershipCode or GetCalendarOwner needs it; both
        /// reach it inside try blocks, so an unset value ends up as a logged exception and a
        /// fallback value rather than a thrown error.
        /// </summary>
        public static Outlook.Application OutlookInstance { get; set; }
        private static LogDispatcher log = LogDispatcher.Instance;

        #endregion addin state

        #region assembly attribute accessors

        public static string getAssemblyTitle() {
            // The attribute lookup result is cast and dereferenced directly, so the executing
            // assembly must carry an AssemblyTitle attribute or this throws; ASSEMBLY_PATH depends
            // on this title.
            return ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute))).Title;
        }

        public static string getAssemblyProduct() {
            return ((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute))).Product;
        }

        public static string getAssemblyFileVersion() {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        public static string getAssemblyCopyrightNotice() {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).LegalCopyright;
        }

        #endregion assembly attribute accessors

        #region path accessors

        public static string ASSEMBLY_PATH {
            get {
                // Derives the add-in registry key from this assembly's title, e.g. a title
                // "X.Common" gives the key "...\Addins\X.OutlookAddin", and returns the directory
                // part of its "Manifest" value; the key has to exist, because GetValue yields null
                // for a missing key and ToString is called on the result.
                return Path.GetDirectoryName(Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Office\Outlook\Addins\" + getAssemblyTitle().Replace(".Common", ".OutlookAddin"), "Manifest", "").ToString());
            }
        }

        #endregion path accessors

        #region Process Running Utilities

        public static bool IsLogged() {
            // Delegates to the connector singleton's login flag; nothing is cached here.
            return ResolveConnector.Instance.IsLogged;
        }

        public static Process[] getProcesses(string name, bool thisSessionOnly = true) {
            // Matches process names case-insensitively; with thisSessionOnly left true, only
            // processes in the caller's Windows session are returned, with false every session is
            // searched.
            return Process.GetProcesses().Where(c => ((thisSessionOnly == false || c.SessionId == Process.GetCurrentProcess().SessionId) && string.Compare(c.ProcessName, name, true) == 0)).ToArray();
        }

        #endregion Process Running Utilities

        #region Cultures Utilities

        /// <summary>
        /// Filled once by CompiledCultures and then returned as the same list instance on every
        /// later call.
        /// </summary>
        private static List<CultureInfo> _availableCultures = null;

        public static List<CultureInfo> CompiledCultures(bool replaceInvariantForENUS = true)
        {
            // Because the cache ignores the argument, replaceInvariantForENUS only takes effect on
            // the first call; later calls get the list built then, whatever flag they pass.
            if (_availableCultures != null)
            {
                return _availableCultures;
            }

            _availableCultures = new List<CultureInfo>();

            ResourceManager resManager = new ResourceManager(typeof(AddinResources));

            CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            bool included_ENUS = false;

            foreach (CultureInfo ci in cultures) {
                // LCID 127 is skipped only when the flag is set, so the invariant entry never
                // appears in the list and the ENUS entry takes its place below.
                if (replaceInvariantForENUS && ci.LCID == 127) continue; //we will add the ENUS later

                try {
                    // createIfNotExists=true lets the manager load satellite resources, and
                    // tryParents=false makes a culture count only when it has its own resource
                    // set, not one inherited from a parent culture; cultures that raise
                    // CultureNotFoundException are skipped.
                    if (resManager.GetResourceSet(ci, true, false) != null) {
                        _availableCultures.Add(ci);
                        if (ci.LCID == 1033) {
                            included_ENUS = true;
                        }
                    }
                } catch (CultureNotFoundException) {
                    //skip!
                }
            }

            // Guarantees LCID 1033 is present when the flag is set, e.g. if only 1031 had
            // resources the list ends as [1031, 1033]; it is not added twice when already found in
            // the loop.
            if (replaceInvariantForENUS && !included_ENUS) {
                _availableCultures.Add(new CultureInfo(1033));
            }

            return _availableCultures;
        }

        public static List<int> CompiledCulturesLCID(bool replaceInvariantForENUS = true) {
            // Shares the same cached list, so it carries the same first-call rule for the flag.
            return CompiledCultures(replaceInvariantForENUS).ConvertAll(ci => ci.LCID);
        }

        #endregion Cultures Utilities

        #region Administrator and Processes Utilities

        public static bool IsAnAdministrator() {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // Checks whether the current Windows identity belongs to the built-in Administrators
            // role.
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        public static string GetCommandLine(Process process) {
            string cmdLine = string.Empty;
            // Queries WMI once per call for the given process id; if several rows come back their
            // command lines are joined with single spaces, and a null CommandLine adds nothing,
            // leaving an empty string when no text is found.
            using (var searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id)) {
                foreach (var @object in searcher.Get()) {
                    if (cmdLine.Length > 0)
                        cmdLine += " ";
                    cmdLine += @object["CommandLine"]?.ToString();
                }
            }
            return cmdLine;
        }

        #endregion Administrator and Processes Utilities

        public static Process GetProcess(string name, string cmdLinePart) {
            // Restricts the search to the caller's session; a null cmdLinePart accepts the first
            // process with the name, otherwise each candidate costs one WMI query in
            // GetCommandLine until one contains the fragment.
            int activeSessionId = Process.GetCurrentProcess().SessionId;
            return
                Process.GetProcessesByName(name).Where(
                    p => p.SessionId == activeSessionId && (cmdLinePart == null || GetCommandLine(p).Contains(cmdLinePart)))
                    .FirstOrDefault();
        }

        #region Outlook Properties Utilities

        public static string HexToString(string hexString) {
            string result = string.Empty;
            try {
                // Turns every two hex digits into one char, e.g. "414200" gives "AB\0"; an odd
                // length or a non-hex pair throws, is logged, and the chars converted before that
                // point are returned, while a null input returns an empty string.
                for (int i = 0; i < hexString.Length; i += 2) {
                    int tmp = int.Parse(hexString.Substring(i, 2), NumberStyles.AllowHexSpecifier);
                    result += ((char)tmp).ToString();
                }
            } catch (Exception e) {
                log.error("Conversion error: {0}", e);
            }
            return result;
        }

        public static string GetSmtpOfRecipient(Outlook.Recipient recipient) {
            string PR_SMTP_ADDRESS = @"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";

            // The null check comes before the try, so a null recipient returns null without
            // logging.
            if (recipient == null) {
                return null;
            }
            //first resolve the smtp address - necessary forby matching because the name may be the display-name, so we need the type
            try {
                // The property read is tried first; only when it yields no string does the code
                // fall back to the address entry, and any exception on either path is logged and
                // ends in null.
                string smtpAddress = recipient.PropertyAccessor.GetProperty(PR_SMTP_ADDRESS) as string;
                if (smtpAddress != null) {
                    return smtpAddress;
                }

                Outlook.AddressEntry entry = recipient.AddressEntry;
                if (entry != null) {
                    return GetSmtpOfAddressEntry(entry);
                }
            } catch (Exception e) {
                log.error("exception resolving smtp address from contact: " + e.Message);
            }
            return null;
        }

        public static string GetSmtpOfAddressEntry(Outlook.AddressEntry entry) {
            // An ExchangeUser is preferred, using its primary SMTP address or else its plain
            // Address; otherwise the linked contact's first non-null email of slots 1 to 3 is
            // used, and null when there is no contact.
            Outlook.ExchangeUser user = entry.GetExchangeUser();
            if (user != null) {
                return user.PrimarySmtpAddress ?? user.Address;
            }
            Outlook.ContactItem contact = entry.GetContact();
            if (contact == null) {
                return null;
            }
            return contact.Email1Address ?? contact.Email2Address ?? contact.Email3Address;
        }

        /// <summary>
        /// Returns an empty string for a null folder or on any exception; with force false the
        /// result is the regex capture, which may also be empty.
        /// </summary>
        public static string GetFolderOwner(Outlook.MAPIFolder oFolder, bool force = false) {
            if (oFolder == null) {
                return string.Empty;
            }

            try {
                log.verbose(String.Format("Store ID: {0}", oFolder.StoreID));

                // This code returns a HEX string from a 'byte[]' type. It has most characters in it that we need.
                string sStoreID = HexToString(oFolder.StoreID);

                // Captures from the first "/o=" up to the next NUL char in the decoded store id,
                // e.g. "xx\0/o=Org/cn=Ann\0yy" yields "/o=Org/cn=Ann".
                Match match = Regex.Match(sStoreID, @"(\/o=[^\0]*)", RegexOptions.IgnoreCase);

                // When no "/o=" part is found and force is set, the NUL-stripped store id is
                // searched for the session user's address; that address is returned if contained,
                // otherwise the whole stripped string is returned as the owner.
                if (string.IsNullOrEmpty(match.Groups[1].Value) & force) {
                    var m_session_currentuser_address = AppointmentUserPropertyManager.SessionCurrentUserAddress;
                    var cleanedStoreID = sStoreID.Replace("\0", "");
                    if (cleanedStoreID.Contains(m_session_currentuser_address)) {
                        return m_session_currentuser_address;
                    } else {
                        return cleanedStoreID;
                    }
                } else {
                    log.verbose(String.Format("Regex result: {0}", match.Groups[1].Value));
                    return match.Groups[1].Value;
                }
            } catch (Exception e) {
                log.error("Regex Error: {0}", e);
            }
            return string.Empty;
        }

        /// <summary>
        /// Maps canonical owner addresses to recipient entry ids so GetAppointmentOwnershipCode
        /// does not create and resolve a recipient on each call.
        /// </summary>
        private static FixedSizeCache canonicalAddressToEntryIdCache = new FixedSizeCache(100);

        public static string GetEntryIdFromCanonicalAddress(string address) {
            if (!string.IsNullOrEmpty(address)) {
                // Null or empty addresses skip the lookup and return null; a cached value that is
                // not a string also comes back as null.
                var entryObject = canonicalAddressToEntryIdCache.GetOrDefault(address);
                if (entryObject != null) {
                    try {
                        return entryObject as string;
                    } catch { }
                }
            }
            return null;
        }

        public static void AddEntryIdToCanonicalAddressCache(string address, string entryId) {
            if (!string.IsNullOrEmpty(address)) {
                // Empty addresses are not stored, but the current count is logged either way.
                canonicalAddressToEntryIdCache.AddOrUpdate(address, entryId, 20);
            }
            log.verbose("entry count in canonicalAddressToEntryIdCache {0}", canonicalAddressToEntryIdCache.GetCount());
        }

        /// <summary>
        /// This methods tries to determine, whether an appointment item is:
        /// A) or your own appointment created by you
        /// B) or your own appointment created by somebody else, the one who invited you
        /// C) an appointment within another users calendar, you as an assistant, wrote for your boss
        /// D) or a shared appointment within another users calendar, someone else has created for your boss
        /// </summary>
        public static AppointmentOwnershipCode GetAppointmentOwnershipCode(Outlook.AppointmentItem item) {
            // A null item is the only case that returns Invalid; all other paths end in one of the
            // five ownership codes.
            if (item == null) {
                return AppointmentOwnershipCode.Invalid;
            }
            string m_session_current_address = string.Empty;
            string organizer_address = string.Empty;
            string m_calendar_owner_address = string.Empty;
            m_session_current_address = AppointmentUserPropertyManager.SessionCurrentUserAddress;
            // The organizer is read outside the try block, so errors here are not turned into the
            // fallback path.
            organizer_address = item.GetOrganizer().Address;
            log.verbose("Self: " + m_session_current_address + " organizer: " + organizer_address);

            AppointmentOwnershipCode result;

            try {
                // When the parent is itself an appointment rather than a folder, the folder is
                // taken from that parent's own parent.
                bool isappointment = (item != null && item.Parent is Outlook.AppointmentItem);
                Outlook.MAPIFolder folder = (item.Parent as Outlook.MAPIFolder);
                if (folder == null && isappointment) {
                    folder = (item.Parent as dynamic).Parent as Outlook.MAPIFolder;
                }
                // force is false here, so a store id without an "/o=" part gives an empty string
                // and the explorer-based GetCalendarOwner is used instead.
                m_calendar_owner_address = GetFolderOwner(folder, false);
                if (string.IsNullOrWhiteSpace(m_calendar_owner_address)) {
                    m_calendar_owner_address = GetCalendarOwner();
                }
            } catch (Exception ex) {
                log.warning("Exception: {0}", ex);
                m_calendar_owner_address = GetCalendarOwner();
            }
            // All three addresses are lowercased so every comparison below is case-insensitive.
            m_calendar_owner_address = m_calendar_owner_address.ToLower();
            organizer_address = organizer_address.ToLower();
            m_session_current_address = m_session_current_address.ToLower();

            // Covers an empty owner when the session address is "unknown" and equals the
            // organizer; the owner is then set to that same value so the item is classified as the
            // user's own calendar.
            if (m_calendar_owner_address.Length == 0
                 &&
                m_session_current_address == "unknown"
                 &&
                m_session_current_address == organizer_address
            ) {
                m_calendar_owner_address = m_session_current_address;
            }

            log.debug(String.Format("Preliminar detection Self: [{0}] Organizer: [{1}] Calendar Owner [{2}]", m_session_current_address, organizer_address, m_calendar_owner_address));

            // Different address strings can still denote the same user, so the owner's entry id is
            // compared with the session user's entry id before the calendar is treated as shared.
            if (m_session_current_address != m_calendar_owner_address) {
                try {
                    string m_calendar_owner_entryid = GetEntryIdFromCanonicalAddress(m_calendar_owner_address);
                    if (string.IsNullOrEmpty(m_calendar_owner_entryid)) {
                        // On a cache miss the owner address is resolved through the session; only
                        // a resolved recipient's entry id is cached, so failed resolutions are
                        // retried on later calls.
                        Outlook.Recipient m_calendar_owner_recipient = OutlookInstance.Session.CreateRecipient(m_calendar_owner_address);
                        if (m_calendar_owner_recipient.Resolve()) {
                            log.verbose("calendar owner resolved");
                            AddEntryIdToCanonicalAddressCache(m_calendar_owner_address, m_calendar_owner_recipient.EntryID);
                            log.verbose("recipient id calendar owner {0}", m_calendar_owner_recipient.EntryID);
                            log.verbose("recipient name calendar owner {0}", m_calendar_owner_recipient.Name);
                            m_calendar_owner_entryid = m_calendar_owner_recipient.EntryID;
                        } else {
                            m_calendar_owner_entryid = null;
                            log.verbose("calendar owner NOT resolved");
                        }
                    }
                    if (!string.IsNullOrEmpty(m_calendar_owner_entryid) &&
                        m_calendar_owner_entryid == AppointmentUserPropertyManager.SessionCurrentUserAddressEntryId) {
                        log.verbose("myself and calendar_owner have the same EntryID => same user");
                        // Matching entry ids overwrite the owner address with the session address,
                        // which sends the item down the own-calendar branch below.
                        m_calendar_owner_address = m_session_current_address;
                    }
                } catch (Exception e) {
                    log.warning("failed to create/resolve recipient {0}", e);
                }
            }

            log.debug(String.Format("After recipient resolve Self: [{0}] Organizer: [{1}] Calendar Owner [{2}]", m_session_current_address, organizer_address, m_calendar_owner_address));

            // Own calendar splits on whether the user is the organizer; otherwise, e.g. self "a",
            // owner "b", organizer "b" gives BossCalendarBossCreated, organizer "a" gives
            // BossCalendarICreated, and organizer "c" gives BossCalendarBossInvited.
            if (m_session_current_address == m_calendar_owner_address) {
                log.verbose("then i'm looking in my own calendar");
                if (m_session_current_address == organizer_address) {
                    log.verbose("then i'm looking in my own calendar - MyCalendarICreated");
                    result = AppointmentOwnershipCode.MyCalendarICreated;
                } else {
                    log.verbose("then i'm looking in my own calendar - MyCalendarMeInvited");
                    result = AppointmentOwnershipCode.MyCalendarMeInvited;
                }
            } else {
                log.verbose("then it's a shared calendar");
                if (m_session_current_address == organizer_address) { // it's a shared calendar
                    log.verbose("then it's a shared calendar - BossCalendarICreated");
                    result = AppointmentOwnershipCode.BossCalendarICreated;
                } else {
                    if (organizer_address == m_calendar_owner_address) {
                        log.verbose("then it's a shared calendar - BossCalendarBossCreated");
                        result = AppointmentOwnershipCode.BossCalendarBossCreated;
                    } else {
                        log.verbose("then it's a shared calendar - BossCalendarBossInvited");
                        result = AppointmentOwnershipCode.BossCalendarBossInvited;
                    }
                }
            }
            return result;
        }

        public static Outlook.AddressEntry GetAppointmentOwnerAddressEntry(Outlook.AppointmentItem item) {
            // force is true, so even a store id without an "/o=" part yields some owner string to
            // build the recipient from.
            string m_calendar_owner_address = GetFolderOwner(item.Parent as Outlook.MAPIFolder, true);
            Outlook.Recipient m_calendar_owner = item.Application.Session.CreateRecipient(m_calendar_owner_address);
            if (m_calendar_owner == null) {
                return null;
            }
            // The Resolve result is not checked, so the returned AddressEntry may belong to an
            // unresolved recipient.
            if (!m_calendar_owner.Resolved) {
                m_calendar_owner.Resolve();
            }
            return m_calendar_owner.AddressEntry;
        }

        public static string GetSmtpAddress(Outlook.ContactItem contact) {
            string smtpAddress = null;
            if (contact == null) {
                return null;
            }
            string emailAddress1;
            string emailAddress1Type;
            string emailAddress2;
            string emailAddress2Type;
            string emailAddress3;
            string emailAddress3Type;

            emailAddress3 = emailAddress2 = emailAddress1 = emailAddress1Type
                = emailAddress2Type = emailAddress3Type = null;

            // Each address slot is read in its own try so a failure on one slot leaves the others
            // usable.
            try {
                emailAddress1 = contact.Email1Address;
                emailAddress1Type = contact.Email1AddressType;
            } catch (Exception e) {
                log.warning("exception getting contact address 1: " + e.Message);
                emailAddress1 = emailAddress1Type = null;
            }

            try {
                emailAddress2 = contact.Email2Address;
                emailAddress2Type = contact.Email2AddressType;
            } catch (Exception e) {
                log.warning("exception getting contact address 2: " + e.Message);
                emailAddress2 = emailAddress2Type = null;
            }

            try {
                emailAddress3 = contact.Email3Address;
                emailAddress3Type = contact.Email3AddressType;
            } catch (Exception e) {
                log.warning("exception getting contact address 3: " + e.Message);
                emailAddress3 = emailAddress3Type = null;
            }

            try {
                // Slots are tried in order 1, 2, 3 and the first that yields an address wins;
                // SMTP-typed addresses are used as stored, EX-typed ones are resolved to the
                // ExchangeUser's primary SMTP address, and other types are skipped.
                if (smtpAddress == null) {
                    if (emailAddress1Type == "SMTP") {
                        smtpAddress = emailAddress1;
                    } else if (emailAddress1Type == "EX") {
                        try {
                            // Any failure in resolving an EX address, including a missing
                            // ExchangeUser, is logged and leaves smtpAddress null so the next slot
                            // is tried.
                            Outlook.Recipient r = contact.Application.Session.CreateRecipient(emailAddress1);
                            r.Resolve();
                            smtpAddress = r.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                        } catch (Exception e) {
                            log.warning("exception getting exchange contact smtp address 1: " + e.Message);
                        }
                    }
                }

                if (smtpAddress == null) {
                    if (emailAddress2Type == "SMTP") {
                        smtpAddress = emailAddress2;
                    } else if (emailAddress2Type == "EX") {
                        try {
                            Outlook.Recipient r = contact.Application.Session.CreateRecipient(emailAddress2);
                            r.Resolve();
                            smtpAddress = r.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                        } catch (Exception e) {
                            log.warning("exception getting exchange contact smtp address 2: " + e.Message);
                        }
                    }
                }

                if (smtpAddress == null) {
                    if (emailAddress3Type == "SMTP") {
                        smtpAddress = emailAddress3;
                    } else if (emailAddress3Type == "EX") {
                        try {
                            Outlook.Recipient r = contact.Application.Session.CreateRecipient(emailAddress3);
                            r.Resolve();
                            smtpAddress = r.AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                        } catch (Exception e) {
                            log.warning("exception getting exchange contact smtp address 3: " + e.Message);
                        }
                    }
                }
            } catch (Exception e) {
                log.error("exception resolving smtp address from contact: " + e.Message);
            }
            return smtpAddress;
        }

        #endregion Outlook Properties Utilities


        #region fallback
        /// <summary>
        /// Uses the active explorer's current folder with force true; any failure, including an
        /// unset OutlookInstance or no active explorer, is logged and yields an empty string.
        /// </summary>
        private static string GetCalendarOwner() {
            try {
                Outlook.MAPIFolder inbox = OutlookInstance.ActiveExplorer().CurrentFolder;
                return GetFolderOwner(inbox, true);
            } catch (Exception e) {
                log.error("Exception: {0}", e);
            }
            return string.Empty;
        }
        #endregion

    }
}

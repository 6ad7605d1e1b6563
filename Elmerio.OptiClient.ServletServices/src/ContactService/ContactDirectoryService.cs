using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using Siemens.Communication;
using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Runtime;
using Elmerio.OptiClient.ServletServices.PresenceService;
using Siemens.OptiClient.UserDeviceService;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Symphonia.Services.ContactWebService;
using Siemens.Symphonia.Services.PresenceService;
using Registry = Siemens.OptiClient.Runtime.Registry;

namespace Elmerio.OptiClient.ServletServices.ContactService
{
    /// <summary>
    /// Directory service backed by the servlet connector. It also implements IOccaContacts, handing
    /// out presence records through GetOccaContactByEmailAndSubscribePresence and the
    /// PresenceStateChanged event. Search(Contact) and SearchOnDirectory throw
    /// NotSupportedException, so callers use the typed SearchBy methods.
    /// </summary>
    public class ContactDirectoryService : DirectoryService, IOccaContacts
    {
        /// <summary>
        /// Null when the provider given to the constructor is not a ServletServicesProvider. In
        /// that case the connect and disconnect events are not subscribed, and Start never runs.
        /// </summary>
        private ServletServicesProvider _provider = null;

        /// <summary>
        /// Wraps the servlet connector for converting proto contacts into ContactEx or OccaContact,
        /// for the property masks passed to every query, and for the connection state and presence
        /// permission checks. Every search and initialization step goes through it.
        /// </summary>
        private ContactManagement _contactManagement = null;
        /// <summary>
        /// Runs StartServiceTask off the event thread. Start starts it on provider connect, and
        /// Stop stops it on disconnect.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread = null;
        /// <summary>
        /// Optional second presence source, created only when the registry value
        /// ServletServicesProvider.ContactLyncStatus is 1. While it is null, FindLyncContactByEmail
        /// returns null and unresolved addresses are just recorded.
        /// </summary>
        private ContactStatusLync m_contactLync = null;
        /// <summary>
        /// Source of the push events subscribed in the constructor, and of the team, group, image,
        /// general-info and MSGraph connectors that are used directly rather than through
        /// _contactManagement.
        /// </summary>
        private ServletConnector.ServletConnectorService _servletConnectorService = null;

        /// <summary>
        /// The user's own contact list keyed by ExternalId, which is the server ContactId.
        /// InitializeContactLists rebuilds it and ServletConnectorService_ContactListChanged keeps
        /// it current. Group and team builders resolve members through it, so it has to be filled
        /// before they run.
        /// </summary>
        private readonly Dictionary<string, ContactEx> m_dictPrivateContactsById = new Dictionary<string, ContactEx>();
        /// <summary>
        /// Index of the private list by lowercased IM address. During initialization the first
        /// contact holding an address keeps it; change events overwrite the entry.
        /// </summary>
        private readonly Dictionary<string, ContactEx> m_dictPrivateContactsByImAddress = new Dictionary<string, ContactEx>();

        /// <summary>
        /// Contacts found by searches that are not in the private list, keyed by ExternalId. A
        /// repeated hit merges the new data into the stored object, so later searches that reach
        /// the cache get the same instance back. ClearContactCaches empties it.
        /// </summary>
        private readonly Dictionary<string, ContactEx> m_dictPublicContactsById = new Dictionary<string, ContactEx>();
        /// <summary>
        /// Index of the public cache by lowercased IM address. Each address keeps the first contact
        /// stored under it.
        /// </summary>
        private readonly Dictionary<string, ContactEx> m_dictPublicContactsByImAddress = new Dictionary<string, ContactEx>();

        /// <summary>
        /// Team members that are not in the private list, keyed by member ContactId.
        /// CreateUCGroupFromTeam fills it and InitializeTeams clears it; presence events also
        /// update these entries.
        /// </summary>
        private readonly Dictionary<string, ContactEx> m_dictTeamContacts = new Dictionary<string, ContactEx>();

        /// <summary>
        /// Decoded pictures keyed by PictureId, so contacts that share a picture download it only
        /// once.
        /// </summary>
        private readonly Dictionary<string, System.Drawing.Image> m_dictContactImages = new Dictionary<string, Image>();

        /// <summary>
        /// Connector ids used as search targets, refreshed by RetrieveAvailableConnectors without
        /// the call event list connectors. It is read through GetSearchConnectors, which returns a
        /// copy.
        /// </summary>
        private readonly List<string> m_searchConnectorsList = new List<string>();

        /// <summary>
        /// Presence records keyed by presence user id: Presenceuid for records built from server
        /// contacts, UserId for ready records. This is the source for PresenceStateChanged. Where
        /// both are needed, paths lock this before the contact maps.
        /// </summary>
        private readonly Dictionary<string, OccaContact> m_dictOccaContacts = new Dictionary<string, OccaContact>();
        /// <summary>
        /// E-mail addresses for which the server search returned nothing. SearchByEmail skips the
        /// server for these until ClearContactCaches runs, or until a presence record for the
        /// address arrives and removes it.
        /// </summary>
        private readonly List<string> m_listNonUcUsers = new List<string>();
        /// <summary>
        /// Addresses that neither the server nor m_contactLync could resolve. ContactLync_Connected
        /// retries them when that source connects.
        /// </summary>
        private readonly List<string> m_listNonLyncUsers = new List<string>();

        /// <summary>
        /// PictureIds whose download returned no bytes or a not-found error. UpdateContactImage
        /// returns early for them.
        /// </summary>
        private readonly List<string> m_listContactsWithoutImage = new List<string>();

        /// <summary>
        /// Lowercased IM addresses whose last search found nothing, each with the time of that
        /// search. SearchByImAddress answers null for 60 seconds after a miss.
        /// </summary>
        private readonly Dictionary<string, DateTime> m_dictImNotFoundContacts = new Dictionary<string, DateTime>();

        private readonly static string l_sErrorServiceNoConnection = Lng.GetString("ContactDirectoryService", "errorNoConnection.Text", "The connection to the server is down.");
        /// <summary>
        /// Status entry shown by the provider. Start adds it and Stop removes it, and it is set to
        /// Error when construction or startup fails.
        /// </summary>
        private InfoItem m_infoitemService = new InfoItem("CNTLS.Service", ComponentStates.Unknown, "", "");
        private readonly static string l_sSystemUsers = Lng.GetString("ContactDirectoryService", "labelSystemUsers.Text", "Systembenutzer");
        private readonly static string l_sMoreEntryes = Lng.GetString("ContactDirectoryService", "SearchWarning.Text", "There are more entries than the displayed.#If you didn't found the contact; please improve your search filter.");
        private readonly static string l_sDisconnectText = Lng.GetString("ContactDirectoryService", "DisconnectText.Text", "ContactDirectoryService is not connected");
        private readonly static string l_sDisconnectSolutionText = Lng.GetString("ContactDirectoryService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private readonly static string l_sConnectionProblemText = Lng.GetString("ContactDirectoryService", "ConnectionProblemText.Text", "ContactDirectoryService service has lost the connection to the PridaLor server.");
        private readonly static string l_sNotUnique = Lng.GetString("ContactDirectoryService", "SearchWarningExtID.Text", "The External ID is not unique.#Call administrator to check the user database of the server.");

        private readonly Dictionary<string, Siemens.OptiClient.PhoneControls.MSGraphContact.Contact> m_dictOffice365ContactsById = new Dictionary<string, Siemens.OptiClient.PhoneControls.MSGraphContact.Contact>();

        /// <summary>
        /// Time of the last e-mail search sent to the server. InitializeContactLists compares it
        /// with the presence service connect time to decide whether the presence records must be
        /// requested again.
        /// </summary>
        private DateTime m_dtLastSubscription = DateTime.Now;

        /// <summary>
        /// The own user's contact as loaded by StartServiceTask, returned by OwnUser. It stays null
        /// until the first successful start.
        /// </summary>
        private Contact m_ownUser = null;

        /// <summary>
        /// Single background queue for picture loading, enrichment and asynchronous presence
        /// subscription. These calls run one after another, off the caller's thread.
        /// </summary>
        private TaskQueue _taskQueue = null;
        /// <summary>
        /// Signatures passed to _taskQueue.Invoke; the object[] argument given with each delegate
        /// must match its parameter list.
        /// </summary>
        private delegate void EnrichContactDelegate(ContactEx contactEx);
        private delegate void SubscribeOccaPresenceAsyncDelegate(string email);

        /// <summary>
        /// Registry switch ServletServicesProvider.EnrichContactWithLdapData, default 1. Enrichment
        /// by name search runs only when this and m_bLdapConnectorAvailable are both true.
        /// </summary>
        private bool m_bEnrichContactWithLdapData = false;
        /// <summary>
        /// Set by RetrieveAvailableConnectors when a search connector id contains the text ldap. It
        /// stays false while enrichment is switched off.
        /// </summary>
        private bool m_bLdapConnectorAvailable = false;

        /// <summary>
        /// Hides the base class event of the same name. It is raised with OccaContact data from
        /// presence pushes, contact list changes, queued subscriptions and the ContactStatusLync
        /// source.
        /// </summary>
        public new event System.EventHandler<OccaContactEventArgs> PresenceStateChanged;

        /// <summary>
        /// Registry switch ServletServicesProvider.ShowUserPresenceOfAllUsers, default 1. When on,
        /// presence is tracked for any e-mail rather than just private contacts, and startup may
        /// send subscriptions again.
        /// </summary>
        private bool m_bPresenceOfAll;
        /// <summary>
        /// Pause in milliseconds between e-mail searches during resubscription at startup, default
        /// 100.
        /// </summary>
        private int m_iResubscriptionDelay;

        /// <summary>
        /// Subscribes to provider, application, connector and contact manager events and reads the
        /// registry settings; no contacts are loaded here, that happens in StartServiceTask after
        /// Provider_Connected. An exception is not passed on: it leaves the object partly wired and
        /// marks m_infoitemService as Error.
        /// </summary>
        public ContactDirectoryService(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnector.ServletConnectorService servletConnectorService)
            : base(provider, "SharedServices.ContactDirectoryService", "SharedServices.ContactDirectoryService",false)
        {
            TWE("ContactDirectoryService._ctor", null);

            try
            {
                // The as cast leaves _provider null for other provider types, which skips the
                // event wiring in the next block.
                _provider = provider as ServletServicesProvider;

                _servletConnectorService = servletConnectorService;
                _contactManagement = new ContactManagement(servletConnectorService);

                if(_provider != null)
                {
                    _provider.Connected += new System.EventHandler(Provider_Connected);
                    _provider.Disconnected += new System.EventHandler(Provider_Disconnected);
                }

                // The current ThreadAbortTimeout is the default, so the registry value replaces it
                // only when that value is set.
                this.ThreadAbortTimeout = Registry.ReadInt32("ContactDirectorySearchTimeout", ThreadAbortTimeout);

                // Created stopped; Start later runs StartServiceTask on it at below normal
                // priority.
                m_StartDelegateThread = new StartDelegateThread("ContactDirectoryServiceStartDelegateThread", System.Threading.ThreadPriority.BelowNormal, 6000, new MethodDelegate(StartServiceTask), null);

                Siemens.OptiClient.Runtime.Application.ShutingDownStateChanged += new EventHandler(Application_ShutingDownStateChanged);

                // These handlers can fire on connector threads at any time. Each one checks
                // _contactManagement.IsConnected, or the presence permission, before it touches
                // the caches.
                _servletConnectorService.ContactListChanged += new EventHandler<ServletConnector.ContactChangedEventArgs>(ServletConnectorService_ContactListChanged);
                _servletConnectorService.ContactGroupChanged += new EventHandler<ServletConnector.GroupChangedEventArgs>(ServletConnectorService_ContactGroupChanged);
                _servletConnectorService.PresenceChanged += new EventHandler<ServletConnector.PresenceChangedEventArgs>(ServletConnectorService_PresenceChanged);
                _servletConnectorService.TeamUpdated += new EventHandler<ServletConnector.TeamUpdateEventArgs>(ServletConnectorService_TeamUpdated);
                _servletConnectorService.TeamMember += new EventHandler<ServletConnector.TeamMemberEventArgs>(ServletConnectorService_TeamMember);

                // Static event on ContactManager; the handler passes the user's answer to a team
                // invitation on to the server.
                Siemens.OptiClient.Base.Contacts.ContactManager.Accepted += new UCTeamMemberInvitationAcceptedEventHandler(ContactManager_Accepted);

                // Any stored value other than 1 turns the setting off.
                m_bPresenceOfAll = Registry.ReadInt32("ServletServicesProvider.ShowUserPresenceOfAllUsers", 1) == 1;
                m_iResubscriptionDelay = Registry.ReadInt32("ServletServicesProvider.ResubscriptionDelay", 100);

                // With this switch off, m_contactLync stays null and the non Lync user path only
                // records addresses.
                if(Registry.ReadInt32("ServletServicesProvider.ContactLyncStatus", 0) == 1)
                {
                    m_contactLync = new ContactStatusLync();
                    m_contactLync.LyncContact_PresenceStateChanged += new EventHandler<Siemens.Symphonia.Services.ContactService.OccaContactEventArgs>(ContactLync_PresenceStateChanged);
                    m_contactLync.LyncClient_Connected += new EventHandler(ContactLync_Connected);
                }

                m_bEnrichContactWithLdapData = Registry.ReadInt32("ServletServicesProvider.EnrichContactWithLdapData", 1) == 1;

                // Started at once, so the queue already accepts work before the first connect.
                _taskQueue = new TaskQueue("ContactDirectoryServiceSearchQueue", ThreadPriority.Normal);
                _taskQueue.Start();
            }
            catch (Exception e)
            {
                // Construction does not throw; the failure shows only in the status item.
                Siemens.Diagnostics.Failure.DoException(e);
                m_infoitemService.ChangeTo(ComponentStates.Error, "ContactService: Error creating the service: " + e.Message);
            }

            TWL("ContactDirectoryService._ctor", null);
        }

        protected override void Dispose(bool bCalledFromCode)
        {
            base.Dispose(bCalledFromCode);
        }

        /// <summary>
        /// Sends the user's answer to a team invitation, raised through
        /// ContactManager.TeamMemberInvitation, to the server. TakeMyCalls is passed along only
        /// when the invitation is accepted. Errors are reported and not thrown.
        /// </summary>
        private void ContactManager_Accepted(object sender, UCTeamMemberInvitationAcceptedEventArgs e)
        {
            TWE("ContactManager_Accepted", null);

            try
            {
                if (e.UCTeamMemberInvitationAccepted.Accepted)
                {
                    _servletConnectorService.TeamConnector.AcceptInvitationToJoinATeam(
                        e.UCTeamMemberInvitationAccepted.TeamId,
                        e.UCTeamMemberInvitationAccepted.TakeMyCalls);
                }
                else
                {
                    _servletConnectorService.TeamConnector.DeclineInvitationToJoinATeam(e.UCTeamMemberInvitationAccepted.TeamId);
                }

            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("ContactManager_Accepted", null);
        }

        /// <summary>
        /// Clears the private maps and the shared ContactManager collections when the application
        /// enters shutdown. A change back to the not shutting down state does nothing.
        /// </summary>
        private void Application_ShutingDownStateChanged(object sender, EventArgs e)
        {
            if (Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                // Each map is locked on its own, matching the locks taken by the lookup and update
                // paths.
                lock (m_dictPrivateContactsById)
                {
                    m_dictPrivateContactsById.Clear();
                }
                lock (m_dictPrivateContactsByImAddress)
                {
                    m_dictPrivateContactsByImAddress.Clear();
                }

                Siemens.OptiClient.Base.Contacts.ContactManager.Contacts.ClearForShutdown();
                Siemens.OptiClient.Base.Contacts.ContactManager.CommAddrs.ClearForShutdown();
                Siemens.OptiClient.Base.Contacts.ContactManager.CustomFields.ClearForShutdown();
            }
        }

        /// <summary>
        /// Stores a presence change coming from the ContactStatusLync source and passes it on. The
        /// OccaContact overload stores the record only if both WorkEmail and UserId are set, but
        /// the event fires whenever the returned record is non-null.
        /// </summary>
        private void ContactLync_PresenceStateChanged(object sender, OccaContactEventArgs e)
        {
            TWE("ContactLync_PresenceStateChanged", null);

            if(e != null && e.Contact != null)
            {
                OccaContact occaContact = GetOccaContactAndUpdateList(e.Contact);

                if (PresenceStateChanged != null && occaContact != null)
                {
                    PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
                }
            }

            TWL("ContactLync_PresenceStateChanged", null);
        }

        /// <summary>
        /// When the ContactStatusLync source connects, every address in m_listNonLyncUsers is tried
        /// again. A found record with a UserId replaces an existing entry quietly; a new record is
        /// added, its address leaves the list, and PresenceStateChanged fires. Addresses that are
        /// still unknown stay in the list.
        /// </summary>
        private void ContactLync_Connected(object sender, System.EventArgs e)
        {
            TWE("ContactLync_Connected", null);
            lock (m_dictOccaContacts)
            {
                List<string> emailList;

                // Works on a copy because the loop below removes items from the list.
                lock (m_listNonLyncUsers)
                {
                    emailList = new List<string>(m_listNonLyncUsers);
                }

                foreach (string email in emailList)
                {
                    OccaContact occaContact = null;

                    occaContact = FindLyncContactByEmail(email);

                    // A record without a UserId cannot be keyed and is skipped, so its address
                    // stays in the list.
                    if(occaContact != null && !string.IsNullOrEmpty(occaContact.UserId))
                    {
                        if (m_dictOccaContacts.ContainsKey(occaContact.UserId))
                        {
                            // Replacing an existing entry neither removes the address from the
                            // list nor raises the event.
                            m_dictOccaContacts[occaContact.UserId] = occaContact;
                        }
                        else
                        {
                            m_dictOccaContacts.Add(occaContact.UserId, occaContact);

                            lock (m_listNonLyncUsers)
                            {
                                m_listNonLyncUsers.Remove(email);
                            }

                            TW("Removed the e-mail address <" + email + "> from the Non Lync User list");

                            if (PresenceStateChanged != null)
                            {
                                PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
                            }
                        }
                    }
                }
            }

            TWL("ContactLync_Connected", null);
        }

        /// <summary>
        /// Called from Provider_Connected. Registers the status item, resets it to Unknown and
        /// starts the delegate thread that runs StartServiceTask.
        /// </summary>
        private void Start()
        {
            TWE("Start", null);

            _provider.AddInfoItem(m_infoitemService);
            m_infoitemService.ChangeTo(ComponentStates.Unknown, "");

            m_StartDelegateThread.Start();

            TWL("Start", null);
        }

        /// <summary>
        /// Called from Provider_Disconnected. Withdraws the status item, marks the service
        /// disconnected and stops the start thread; cached contacts are kept.
        /// </summary>
        private void Stop()
        {
            TWE("Stopp", null);

            _provider.RemoveInfoItem(m_infoitemService);
            this.IsConnected = false;
            m_infoitemService.ChangeTo(ComponentStates.Error, l_sErrorServiceNoConnection);

            m_StartDelegateThread.Stop();

            TWL("Stopp", null);
        }

        private void Provider_Disconnected(object sender, EventArgs e)
        {
            this.IsConnected = false;

            Stop();
        }

        private void Provider_Connected(object sender, EventArgs e)
        {
            Start();
        }

        /// <summary>
        /// Start sequence, run on the delegate thread, and the order matters. The own contact goes
        /// into the public cache first, then connectors are read so searches and enrichment know
        /// their targets, then the private list is loaded, and only then groups and teams, because
        /// both build their members from m_dictPrivateContactsById. IsConnected becomes true only
        /// at the end; an exception stops the sequence, leaves IsConnected unchanged and sets the
        /// status item to Error.
        /// </summary>
        private void StartServiceTask()
        {
            TWE("StartServiceTask", null);

            try
            {
                if (_provider != null)
                {
                    if (_contactManagement != null)
                    {
                        m_infoitemService.ChangeTo(ComponentStates.Unknown);

                        // A missing license service or license only writes a trace. IsLicensed
                        // then keeps its previous value and startup continues.
                        Siemens.Platform.Licensing.ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(Siemens.Platform.Licensing.ILicenseService)) as Siemens.Platform.Licensing.ILicenseService;
                        if (licenseService == null)
                        {
                            if (Siemens.Diagnostics.Trace.Active)
                            {
                                TW("ContactDirectoryService.StartServiceTask.RequestLicencse (L) - could't find license service");
                            }
                        }
                        else
                        {
                            Siemens.Platform.Licensing.License license = licenseService.RequestLicense("Siemens.OptiClient.ContactListManagement");
                            if (license == null)
                            {
                                if (Siemens.Diagnostics.Trace.Active)
                                {
                                    TW("ContactDirectoryService.StartServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.SharedServices.ContactDirectoryService) == null");
                                }
                            }
                            else
                            {
                                // IsLicensed is true only for a license in the Valid state.
                                this.IsLicensed = (license.State == Siemens.Platform.Licensing.LicenseState.Valid);
                            }
                        }

                        // GetUser().ContactId is the own contact id on the server. A not-found
                        // exception here falls into the general catch and aborts the whole start.
                        global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact = _servletConnectorService.ContactConnector.GetContactById(_servletConnectorService.GetUser().ContactId, _contactManagement.MaskContactProperties);
                        if (servletContact != null)
                        {
                            ContactEx contactEx = _contactManagement.GetContactEx(servletContact);

                            // UpdatePublicContactsCache returns the cached instance, so m_ownUser
                            // is the same object that later searches for this id return.
                            contactEx = UpdatePublicContactsCache(contactEx, false);

                            m_ownUser = contactEx;
                        }

                        Reset();

                        RetrieveAvailableConnectors();

                        InitializeContactLists();

                        InitializeGroups();

                        InitializeTeams();
                        
                        this.IsConnected = true;
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e);
                m_infoitemService.ChangeTo(ComponentStates.Error, "ContactDirectoryService: couldn't start 'ContactManagement' service");
            }

            Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("ContactDirectoryService started");

            TWL("StartServiceTask", null);
        }

        /// <summary>
        /// Loads the private contact list and rebuilds both private maps, pushes each contact into
        /// ContactManager.Contacts and queues its picture. With presence permission it also
        /// refreshes the presence dictionary and may subscribe again. Nothing happens while
        /// _contactManagement is disconnected; a NoContentException means an empty list and leaves
        /// the previous maps as they are.
        /// </summary>
        private void InitializeContactLists()
        {
            TWE("InitializeContactLists", null);

            // Get all contacts
            if (_contactManagement.IsConnected)
            {
                try
                {
                    List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> servletContacts = _contactManagement.ContactConnector.GetAllContacts(_contactManagement.MaskContactProperties);

                    List<ContactEx> contactsEx = _contactManagement.GetContactExList(servletContacts);
                    if (contactsEx != null)
                    {
                        // Collected while the lock is held, so the slower work below (base
                        // collection updates and queueing) runs after the lock is released.
                        List<ContactEx> privateContacts = new List<ContactEx>();

                        lock (m_dictPrivateContactsById)
                        {
                            m_dictPrivateContactsById.Clear();
                            foreach (ContactEx contactEx in contactsEx)
                            {
                                // Contacts without an ExternalId are dropped. Dictionary.Add
                                // throws on a repeated ExternalId, and that exception lands in the
                                // outer catch and ends this method.
                                if (!string.IsNullOrEmpty(contactEx.ExternalId))
                                {
                                    m_dictPrivateContactsById.Add(contactEx.ExternalId, contactEx);
                                    privateContacts.Add(contactEx);
                                }
                            }

                            // The IM index is rebuilt from the raw proto contacts because the
                            // address is read from servletContact.Imaddress, and only contacts
                            // that made it into the ID map are indexed. When two contacts share
                            // one address, the first keeps the key and the second is only traced.
                            lock (m_dictPrivateContactsByImAddress)
                            {
                                m_dictPrivateContactsByImAddress.Clear();
                                foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact in servletContacts)
                                {
                                    if (!string.IsNullOrEmpty(servletContact.Imaddress) && m_dictPrivateContactsById.ContainsKey(servletContact.ContactId))
                                    {
                                        string imAddress = servletContact.Imaddress.ToLowerInvariant();

                                        if (!m_dictPrivateContactsByImAddress.ContainsKey(imAddress))
                                        {
                                            m_dictPrivateContactsByImAddress.Add(imAddress, m_dictPrivateContactsById[servletContact.ContactId]);
                                        }
                                        else
                                        {
                                            if (Siemens.Diagnostics.Trace.Active)
                                            {
                                                var oldContactEx = m_dictPrivateContactsByImAddress[imAddress];
                                                var newContactEx = m_dictPrivateContactsById[servletContact.ContactId];

                                                var sb = new StringBuilder();
                                                sb.Append("The contact <");
                                                sb.Append(newContactEx.ExternalId);
                                                sb.Append(" - ");
                                                sb.Append(newContactEx.DisplayName);
                                                sb.Append("> has the same IM address of the already cached contact <");
                                                sb.Append(oldContactEx.ExternalId);
                                                sb.Append(" - ");
                                                sb.Append(oldContactEx.DisplayName);
                                                sb.Append(">: ");
                                                sb.Append(servletContact.Imaddress);

                                                TW(sb.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // AddBaseContactToContactCollection replaces any entry with the same
                        // ExternalId, and the pictures load one by one on the task queue.
                        foreach (var contactEx in privateContacts)
                        {
                            AddBaseContactToContactCollection(contactEx);

                            _taskQueue.Invoke(new EnrichContactDelegate(UpdateContactImage), new object[] { contactEx });
                        }
                    }

                    // Presence part: it needs the presence permission and a proto list to work
                    // from.
                    if(_contactManagement.PresencePermission && servletContacts != null)
                    {
                        List<string> occaContactList = new List<string>();
                        bool subscr = false;
                        bool reconnect = true;

                        // reconnect starts true, so a failed status call or a missing presence
                        // entry does not hold the subscription back.
                        if(m_bPresenceOfAll)
                        {
                            // Check Presence connection time

                            try
                            {
                                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.SystemStatus sys = _servletConnectorService.GeneralInfoConnector.GetSystemStatus();

                                if(sys != null)
                                {
                                    foreach(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ServiceStatus status in sys.Status)
                                    {
                                        // Looks for the presence service entry that carries a
                                        // connect timestamp; entries for other services are passed
                                        // over.
                                        if(status != null
                                            && status.Service.HasValue
                                            && status.Service.HasValue && status.Service.Value == global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ServiceType.Presence
                                            && status.ConnectedTimestamp.HasValue
                                            )
                                        {
                                            long presenceConnectionTimestamp = status.ConnectedTimestamp.Value;

                                            if(presenceConnectionTimestamp > 0)
                                            {
                                                // ConnectedTimestamp counts milliseconds since the
                                                // Unix epoch in UTC. It is turned into local time so
                                                // it can be compared with m_dtLastSubscription,
                                                // which holds DateTime.Now.
                                                DateTime dtConnection = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                                dtConnection = dtConnection.AddMilliseconds(presenceConnectionTimestamp);
                                                DateTime localDateTime = dtConnection.ToLocalTime();

                                                // True when the presence service connected at or
                                                // after the last e-mail search. Example: with a last
                                                // search at 10:00 and a presence connect at 10:05,
                                                // reconnect is true; with a connect at 09:55 it is
                                                // false, and no subscription is sent again.
                                                reconnect = localDateTime >= m_dtLastSubscription;
                                            }
                                            // Only the first matching presence entry is looked at.
                                            // A timestamp of 0 or less leaves reconnect true.
                                            break;
                                        }
                                    }
                                }
                            }
                            catch(Exception e)
                            {
                                Failure.DoException(e);
                            }
                        }

                        lock(m_dictOccaContacts)
                        {
                            // Evaluated before this round's records are added. On the first start
                            // the dictionary is empty and nothing is sent again; on later starts
                            // the records collected earlier, including those added by
                            // GetOccaContactByEmailAndSubscribePresence, are subscribed again.
                            subscr = m_dictOccaContacts.Count > 0 && m_bPresenceOfAll && reconnect;

                            foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact in servletContacts)
                            {
                                // Only contacts with both a work e-mail and a presence id get a
                                // presence record.
                                if(!string.IsNullOrEmpty(servletContact.WorkEmail) && !string.IsNullOrEmpty(servletContact.Presenceuid))
                                {
                                    OccaContact occaContact = _contactManagement.GetOccaContact(servletContact);

                                    // An existing record is replaced without touching the non UC
                                    // list; only a new record takes its address off that list.
                                    if(m_dictOccaContacts.ContainsKey(servletContact.Presenceuid))
                                    {
                                        m_dictOccaContacts[servletContact.Presenceuid] = occaContact;
                                    }
                                    else
                                    {
                                        m_dictOccaContacts.Add(servletContact.Presenceuid, occaContact);

                                        lock (m_listNonUcUsers)
                                        {
                                            if(m_listNonUcUsers.Contains(servletContact.WorkEmail))
                                            {
                                                m_listNonUcUsers.Remove(servletContact.WorkEmail);
                                                TW("Removed the e-mail address <" + servletContact.WorkEmail + "> from the Non UC User list");
                                            }
                                        }
                                    }
                                }
                            }

                            // Records are subscribed again only if their work e-mail matches no
                            // cached contact. GetContactByEmail takes the contact map locks while
                            // m_dictOccaContacts is held.
                            if (subscr)
                            {
                                foreach (OccaContact occaContactEmail in m_dictOccaContacts.Values)
                                {
                                    if(GetContactByEmail(occaContactEmail.WorkEmail) == null)
                                    {
                                        occaContactList.Add(occaContactEmail.WorkEmail);
                                    }
                                }
                            }
                        }

                        // Subscribe for the presence of all contacts
                        if (subscr)
                        {
                            // The global contact list connector is used here whatever
                            // m_searchConnectorsList holds.
                            List<string> searchConnectorIds = new List<string>(1);
                            searchConnectorIds.Add("svc-globalcontactlist");

                            foreach (string wordEmail in occaContactList)
                            {
                                // The search result is thrown away; the request itself is what
                                // counts. Because of the sleep, n addresses take at least n times
                                // m_iResubscriptionDelay milliseconds on the start thread; for
                                // example, 50 addresses at 100 ms take five seconds.
                                _contactManagement.ContactConnector.FindContactsByEmail(wordEmail, searchConnectorIds, _contactManagement.MaskOccaContactProperties, 1, false);
                                m_dtLastSubscription = DateTime.Now;
                                Thread.Sleep(m_iResubscriptionDelay);
                            }
                        }
                    }
                }
                catch (global::ServletConnector.Exceptions.NoContentException)
                {
                    TW("No contacts found");
                }
                catch (Exception e)
                {
                    Failure.DoException(e);
                }
            }

            TWL("InitializeContactLists", null);
        }

        /// <summary>
        /// Rebuilds ContactManager.UCGroups from the server. The collection is cleared only when
        /// the server returns at least one group, so an empty answer or a NoContentException keeps
        /// the existing groups.
        /// </summary>
        private void InitializeGroups()
        {
            TWE("InitializeGroups", null);

            // Get user groups
            if (_contactManagement.IsConnected)
            {
                try
                {
                    List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup> servletContactGroups = _servletConnectorService.ContactConnector.GetGroups(); 

                    if(servletContactGroups != null && servletContactGroups.Count > 0)
                    {
                        UCGroupCollection ucUserGroupList = Siemens.OptiClient.Base.Contacts.ContactManager.UCGroups;

                        ucUserGroupList.Clear();

                        foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup servletContactGroup in servletContactGroups)
                        {
                            AddUCGroupToBaseUCGroupsCollection(servletContactGroup);
                        }

                    }
                    else
                    {
                        TW("No groups found.");
                    }
                }
                catch (global::ServletConnector.Exceptions.NoContentException)
                {
                    TW("No groups found.");
                }
                catch (Exception e)
                {
                    Failure.DoException(e);
                }
            }

            TWL("InitializeGroups", null);
        }

        /// <summary>
        /// Rebuilds ContactManager.UCTeams and the team member cache. As with groups, both are
        /// cleared only when the server returns at least one team.
        /// </summary>
        private void InitializeTeams()
        {
            TWE("InitializeTeams", null);

            // Get teams
            if (_contactManagement.IsConnected)
            {
                try
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Team[] servletTeams = _servletConnectorService.TeamConnector.GetTeams();
                    
                    if (servletTeams != null && servletTeams.Length > 0)
                    {
                        UCGroupCollection ucTeamList = Siemens.OptiClient.Base.Contacts.ContactManager.UCTeams;

                        ucTeamList.Clear();

                        lock (m_dictTeamContacts)
                        {
                            m_dictTeamContacts.Clear();
                        }

                        foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Team servletTeam in servletTeams)
                        {
                            // Each team listed by GetTeams is fetched again by id and built from
                            // that result, one server call per team. A failure here ends the loop
                            // through the outer catch, leaving the teams built so far.
                            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Team servletTeam2 = _servletConnectorService.TeamConnector.GetTeam(servletTeam.Id);

                            AddUCGroupToBaseUCTeamsCollection(servletTeam2);
                        }

                    }
                    else
                    {
                        TW("No teams found.");
                    }
                }
                catch (global::ServletConnector.Exceptions.NoContentException)
                {
                    TW("No teams found.");
                }
                catch (Exception e)
                {
                    Failure.DoException(e);
                }
            }

            TWL("InitializeTeams", null);
        }

        /// <summary>
        /// Registers each connector as a base directory if it is not known yet, then refreshes the
        /// search connector list. A null answer only writes a trace and keeps the previous search
        /// connectors and LDAP flag.
        /// </summary>
        private void RetrieveAvailableConnectors()
        {
            List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactConnector> servletConnectorArray = _contactManagement.GetListContactConnectors();

            if(servletConnectorArray != null)
            {
                foreach(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactConnector servletConnector in servletConnectorArray)
                {
                    TW("SearchContacts GlobalDirectoryConnector Found: [" + servletConnector.ConnectorId + "]");

                    // Existing directories are kept as they are, so their display names are not
                    // refreshed.
                    if (GetDirectory(servletConnector.ConnectorId) == null)
                    {
                        AddDirectory(servletConnector.ConnectorId, servletConnector.DisplayName);
                    }
                }

                lock (m_searchConnectorsList)
                {
                    m_searchConnectorsList.Clear();

                    foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactConnector servletConnector in servletConnectorArray)
                    {
                        // Call event list connectors are registered as directories above but left
                        // out of the search list.
                        if (servletConnector.ConnectorType != global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactConnector.Type.CALL_EVENTLIST)
                        {
                            m_searchConnectorsList.Add(servletConnector.ConnectorId);
                        }
                    }

                    if(m_bEnrichContactWithLdapData)
                    {
                        bool bLdapAvailable = false;
                        foreach (string szConnectorId in m_searchConnectorsList)
                        {
                            // The text check is case sensitive: an id that contains the word only
                            // in upper case does not count.
                            if(szConnectorId.Contains("ldap"))
                            {
                                bLdapAvailable = true;
                                break;
                            }
                        }

                        m_bLdapConnectorAvailable = bLdapAvailable;
                    }
                }
            }
            else
            {
                TW("SearchContacts Error: There is no GlobalDirectoryConnector available.");
            }
        }

        internal ContactManagement ContactManagement
        {
            get { return _contactManagement; }
        }

        public override Contact OwnUser
        {
            get
            {
                return m_ownUser;
            }
        }

        /// <summary>
        /// Not supported by this service; any call throws.
        /// </summary>
        public override Contact[] Search(Contact contactFilter)
        {
            throw new NotSupportedException();
        }

        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Directory directory)
        {
            throw new NotSupportedException();
        }

        public override string Id
        {
            get { return "ContactDirectoryService"; }
        }

        public override string Text
        {
            get { return l_sSystemUsers; }
        }

        /// <summary>
        /// Name search over all search connectors. Returns null for an empty name or a limit below
        /// 1, and an empty list when nothing matches or the server call fails.
        /// </summary>
        public override IList<Contact> SearchByName(string name, int limit, bool withImage = false)
        {
            if(string.IsNullOrEmpty(name) || limit <= 0)
            {
                return null;
            }

            List<ContactEx> contactsEx = null;

            try
            {
                List<string> searchConnectorIds = GetSearchConnectors();

                List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts;
                // The name is split on blanks and commas into separate terms, so " abc,  def "
                // becomes the two terms abc and def.
                string[] subTexts = name.Trim().Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);

                // The trailing false is passed by every search here except SearchByImAddress.
                contacts = _contactManagement.ContactConnector.FindContactsByName(new List<string>(subTexts), searchConnectorIds, _contactManagement.MaskContactProperties, limit, false);

                if (contacts != null && contacts.Count > 0)
                {
                    contactsEx = _contactManagement.GetContactExList(contacts);

                    // Sorted before caching. UpdatePublicContactsCache keeps each list position
                    // while it swaps in cached instances, so the order survives.
                    contactsEx = GetContactListOrderedByName(contactsEx);

                    UpdatePublicContactsCache(contactsEx, false);

                    // withImage loads pictures inline before returning; otherwise they are queued,
                    // and the returned objects get their pictures later.
                    if (withImage)
                    {
                        foreach (ContactEx contactEx in contactsEx)
                        {
                            UpdateContactImage(contactEx);
                        }
                    }
                    else
                    {
                        foreach (ContactEx contactEx in contactsEx)
                        {
                            _taskQueue.Invoke(new EnrichContactDelegate(UpdateContactImage), new object[] { contactEx });
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TW("Got an exception while executing FindContactsByName: " + e.ToString());
            }

            // A caught exception leaves contactsEx null, or holding the converted list if the
            // failure came after conversion, so partial results can still be returned.
            if (contactsEx != null)
            {
                return new List<Contact>(contactsEx);
            }
            return new List<Contact>(0);
        }

        /// <summary>
        /// Sorts by the plain concatenation of first and last name, or of last and first name,
        /// according to ContactManager.SortOrderSetting, using the default string comparer. Example
        /// in surname order: LastName Lee with FirstName Ann sorts by LeeAnn, ahead of Lim with Bo
        /// as LimBo. Any other setting, and an empty or null list, comes back unchanged.
        /// </summary>
        private List<ContactEx> GetContactListOrderedByName(List<ContactEx> contacts)
        {
            if (contacts != null && contacts.Count > 0)
            {
                if (Siemens.OptiClient.Base.Contacts.ContactManager.SortOrderSetting == Siemens.OptiClient.Base.Contacts.ContactManager.SortOrder.firstname)
                {
                    return contacts.OrderBy(x => x.FirstName + x.LastName).ToList();
                }
                else if (Siemens.OptiClient.Base.Contacts.ContactManager.SortOrderSetting == Siemens.OptiClient.Base.Contacts.ContactManager.SortOrder.surname)
                {
                    return contacts.OrderBy(x => x.LastName + x.FirstName).ToList();
                }
            }
            return contacts;
        }

        /// <summary>
        /// Department search with the same return rules as SearchByName. With withImage the
        /// pictures load on the fresh objects before they are merged into the cache; without it, no
        /// picture work is queued.
        /// </summary>
        public override IList<Contact> SearchByDepartment(string departmentName, int limit, bool withImage = false)
        {
            if (string.IsNullOrEmpty(departmentName) || limit <= 0)
            {
                return null;
            }

            List<ContactEx> contactsEx = null;

            try
            {
                List<string> searchConnectorIds = GetSearchConnectors();

                List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts = _contactManagement.ContactConnector.FindContactsByDepartment(departmentName, searchConnectorIds, _contactManagement.MaskContactProperties, limit, false);

                if (contacts != null && contacts.Count > 0)
                {
                    contactsEx = _contactManagement.GetContactExList(contacts);

                    contactsEx = GetContactListOrderedByName(contactsEx);
                    
                    if (withImage)
                    {
                        foreach (ContactEx contactEx in contactsEx)
                        {
                            UpdateContactImage(contactEx);
                        }
                    }

                    UpdatePublicContactsCache(contactsEx, false);
                }
            }
            catch (Exception e)
            {
                TW("Got an exception while executing SearchByDepartment: " + e.ToString());
            }

            if (contactsEx != null)
            {
                return new List<Contact>(contactsEx);
            }
            return new List<Contact>(0);
        }

        /// <summary>
        /// Number search. With withImage each result is enriched inline (LDAP data or picture) and
        /// then cached. Without it, the cache queues enrichment of the cached instance on
        /// _taskQueue.
        /// </summary>
        public override IList<Contact> SearchByNumber(string number, int limit, bool withImage = false)
        {
            if (string.IsNullOrEmpty(number) || limit <= 0)
            {
                return null;
            }

            List<ContactEx> contactsEx = null;

            try
            {
                List<string> searchConnectorIds = GetSearchConnectors();

                List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts = _contactManagement.ContactConnector.FindContactsByNumber(number, searchConnectorIds, _contactManagement.MaskContactProperties, limit, false);

                if (contacts != null && contacts.Count > 0)
                {
                    contactsEx = _contactManagement.GetContactExList(contacts);

                    contactsEx = GetContactListOrderedByName(contactsEx);

                    if (withImage)
                    {
                        foreach (ContactEx contactEx in contactsEx)
                        {
                            EnrichContactData(contactEx);
                        }

                        UpdatePublicContactsCache(contactsEx, false);
                    }
                    else
                    {
                        UpdatePublicContactsCache(contactsEx, true);
                    }
                }
            }
            catch (Exception e)
            {
                TW("Got an exception while executing FindContactsByNumber: " + e.ToString());
            }

            if (contactsEx != null)
            {
                return new List<Contact>(contactsEx);
            }
            return new List<Contact>(0);
        }

        /// <summary>
        /// Checks the private list by SymUserId first and returns that single contact without a
        /// server call, whatever the limit; the public cache is not consulted.
        /// </summary>
        public override IList<Contact> SearchByUserId(string userId, int limit, bool withImage = false)
        {
            if (string.IsNullOrEmpty(userId) || limit <= 0)
            {
                return null;
            }

            List<ContactEx> contactsEx = null;

            try
            {
                // On a cache hit the withImage flag has no effect.
                ContactEx contactEx = GetContactByUserId(userId);

                if (contactEx != null)
                {
                    contactsEx = new List<ContactEx>(1);
                    contactsEx.Add(contactEx);
                }
                else
                {
                    List<string> searchConnectorIds = GetSearchConnectors();

                    List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts = _contactManagement.ContactConnector.FindContactsByUserId(userId, searchConnectorIds, _contactManagement.MaskContactProperties, limit, false);
                    if (contacts != null && contacts.Count > 0)
                    {
                        contactsEx = _contactManagement.GetContactExList(contacts);

                        if (withImage)
                        {
                            foreach (ContactEx item in contactsEx)
                            {
                                UpdateContactImage(item);
                            }
                        }

                        UpdatePublicContactsCache(contactsEx, false);
                    }
                }
            }
            catch (Exception e)
            {
                TW("Got an exception while executing FindContactsByUserId: " + e.ToString());
            }

            if (contactsEx != null)
            {
                return new List<Contact>(contactsEx);
            }
            return new List<Contact>(0);
        }

        /// <summary>
        /// Resolves a contact id through the private map, then the public cache, then the server.
        /// Returns null when disconnected, for an empty id, or when the server reports the id as
        /// not found; other server errors are reported and also give null.
        /// </summary>
        public override Contact SearchByContactId(string contactId, bool withImage = false)
        {
            TWE("ServletConnectorService_SearchByContactId", null);

            ContactEx contactEx = null;

            if(!string.IsNullOrEmpty(contactId) && _contactManagement.IsConnected)
            {
                lock (m_dictPrivateContactsById)
                {
                    if (m_dictPrivateContactsById.ContainsKey(contactId))
                    {
                        contactEx = m_dictPrivateContactsById[contactId];
                    }
                }

                // The private map wins; the public cache is asked only for ids not in it.
                if (contactEx == null)
                {
                    lock (m_dictPublicContactsById)
                    {
                        if (m_dictPublicContactsById.ContainsKey(contactId))
                        {
                            contactEx = m_dictPublicContactsById[contactId];
                        }
                    }

                    if (contactEx == null)
                    {
                        try
                        {
                            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact = _servletConnectorService.ContactConnector.GetContactById(contactId, _contactManagement.MaskContactProperties);
                            if (servletContact != null)
                            {
                                contactEx = _contactManagement.GetContactEx(servletContact);

                                if (withImage)
                                {
                                    UpdateContactImage(contactEx);
                                }

                                UpdatePublicContactsCache(contactEx, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            if (ex is global::ServletConnector.Exceptions.NoContentException || ex is global::ServletConnector.Exceptions.NotFoundException)
                            {
                                TW("The contact [" + contactId + "] was not found.");
                            }
                            else
                            {
                                Failure.DoDevelopmentRequest(ex);
                            }
                        }
                    }
                }
            }

            TWL("ServletConnectorService_SearchByContactId", contactEx);
            return contactEx;
        }

        /// <summary>
        /// Number lookup that returns a single contact. The caches are scanned by reduced tel
        /// address first, without a connection check; then the server is asked for at most one
        /// match, and the first result is taken.
        /// </summary>
        public override Contact SearchByONS(string onsNumber, bool withImage = false)
        {
            TWE("ServletConnectorService_SearchByONS", null);

            ContactEx contactEx = null;

            if (!string.IsNullOrEmpty(onsNumber))
            {
                contactEx = GetContactByONS(onsNumber);

                if (contactEx == null)
                {
                    try
                    {
                        List<string> searchConnectorIds = GetSearchConnectors();

                        List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts = _contactManagement.ContactConnector.FindContactsByNumber(onsNumber, searchConnectorIds, _contactManagement.MaskContactProperties, 1, false);

                        if (contacts != null && contacts.Count > 0)
                        {
                            contactEx = _contactManagement.GetContactEx(contacts[0]);

                            if (withImage)
                            {
                                UpdateContactImage(contactEx);
                            }

                            UpdatePublicContactsCache(contactEx, false);
                        }
                    }
                    catch (Exception e)
                    {
                        TW("Got an exception while executing FindContactsByNumber: " + e.ToString());
                    }
                }
            }

            TWL("ServletConnectorService_SearchByONS", contactEx);
            return contactEx;
        }

        /// <summary>
        /// Copies a server contact into the user's contacts by reading it by id and passing the
        /// same proto object to CreateContact. Returns true once CreateContact returns, and false
        /// when disconnected, when the id is not found, or on any other error.
        /// </summary>
        public override bool CreateContactById(string contactId)
        {
            TWE("ServletConnectorService_SearchByContactId", null);

            if (_contactManagement.IsConnected)
            {
                try
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact = _servletConnectorService.ContactConnector.GetContactById(contactId, _contactManagement.MaskContactProperties);
                    
                    if (servletContact != null)
                    {
                        _servletConnectorService.ContactConnector.CreateContact(servletContact);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    if (ex is global::ServletConnector.Exceptions.NoContentException || ex is global::ServletConnector.Exceptions.NotFoundException)
                    {
                        TW("The contact was not added.");
                    }
                    else
                    {
                        Failure.DoDevelopmentRequest(ex);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Public e-mail search over all search connectors, without the presence filter.
        /// </summary>
        public override IList<Contact> SearchByEmail(string email, int limit, bool withImage = false)
        {
            return SearchByEmail(email, limit, GetSearchConnectors(), false, withImage);
        }

        /// <summary>
        /// Shared e-mail search: cache first, then the non UC list, then the server. With
        /// mustHavePresence, only cached contacts holding a SymUserId count as hits. A server miss
        /// records the address in m_listNonUcUsers, so the next call returns an empty list without
        /// a request. Returns null for invalid input, and otherwise a list that may be empty.
        /// </summary>
        private IList<Contact> SearchByEmail(string email, int limit, List<string> connectorIds, bool mustHavePresence, bool withImage)
        {
            if (string.IsNullOrEmpty(email) || limit <= 0)
            {
                return null;
            }

            List<ContactEx> contactsEx = null;

            try
            {
                ContactEx contactEx = GetContactByEmail(email, mustHavePresence);

                if (contactEx != null)
                {
                    contactsEx = new List<ContactEx>(1);
                    contactsEx.Add(contactEx);
                }
                else
                {
                    bool bInList;

                    // The list check is an exact, case sensitive match on the address as given,
                    // unlike the cache scan, which lowercases both sides.
                    lock (m_listNonUcUsers)
                    {
                        bInList = m_listNonUcUsers.Contains(email);
                    }

                    if (bInList)
                    {
                        TW("The e-mail address <" + email + "> is in the Non UC User list");
                    }
                    else
                    {
                        List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts = _contactManagement.ContactConnector.FindContactsByEmail(email, connectorIds, _contactManagement.MaskContactProperties, limit, false);
                        // Recorded as the time of the last subscription, which
                        // InitializeContactLists compares with the presence service connect time.
                        m_dtLastSubscription = DateTime.Now;

                        if (contacts != null && contacts.Count > 0)
                        {
                            contactsEx = _contactManagement.GetContactExList(contacts);
                            
                            if (withImage)
                            {
                                foreach (ContactEx item in contactsEx)
                                {
                                    UpdateContactImage(item);
                                }
                            }

                            UpdatePublicContactsCache(contactsEx, false);
                        }
                        else
                        {
                            // Stored under the address as given, so the same address in different
                            // case is searched again.
                            lock (m_listNonUcUsers)
                            {
                                if (!m_listNonUcUsers.Contains(email))
                                {
                                    m_listNonUcUsers.Add(email);
                                    TW("Added the e-mail address <" + email + "> to the Non UC User list");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TW("Got an exception while executing FindContactsByEmail: " + e.ToString());
            }

            if (contactsEx != null)
            {
                return new List<Contact>(contactsEx);
            }
            return new List<Contact>(0);
        }

       /// <summary>
       /// IM address search. Unlike the other searches it returns null, not an empty list, when
       /// nothing is found, and it remembers a miss for 60 seconds.
       /// </summary>
       public override IList<Contact> SearchByImAddress(string imAddress, int limit, bool withImage = false)
        {
            if (string.IsNullOrEmpty(imAddress) || limit <= 0)
            {
                return null;
            }

            string imAddressLower = imAddress.ToLowerInvariant();

            List<ContactEx> contactsEx = null;

            // The check and the removal of an expired entry run under one lock.
            lock(m_dictImNotFoundContacts)
            {
                DateTime dtSearch;

                if(m_dictImNotFoundContacts.TryGetValue(imAddressLower, out dtSearch))
                {
                    // Example: after a miss recorded at 12:00:00, calls until 12:00:59 return null
                    // at once; a call at 12:01:10 drops the entry and searches again.
                    if((DateTime.Now - dtSearch).TotalSeconds < 60.0)
                    {
                        TW("The searched IM Address is in the black list: " + imAddress);
                        return null;
                    }
                    else
                    {
                        m_dictImNotFoundContacts.Remove(imAddressLower);
                    }
                }
            }

            try
            {
                ContactEx contactEx = GetContactByImAddress(imAddressLower);
                
                if (contactEx != null)
                {
                    contactsEx = new List<ContactEx>(1);
                    contactsEx.Add(contactEx);
                }
                else
                {
                    List<string> searchConnectorIds = GetSearchConnectors();

                    // The server gets the address in its original case, while the caches use the
                    // lowercased key.
                    List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts = _contactManagement.ContactConnector.FindContactsByImAddress(imAddress, searchConnectorIds, _contactManagement.MaskContactProperties, limit, true);
                    if (contacts != null && contacts.Count > 0)
                    {
                        contactsEx = _contactManagement.GetContactExList(contacts);
                        
                        if (withImage)
                        {
                            foreach (ContactEx item in contactsEx)
                            {
                                UpdateContactImage(item);
                            }
                        }

                        UpdatePublicContactsCache(contactsEx, false);
                    }
                }
            }
            catch (Exception e)
            {
                TW("Got an exception while executing FindContactsByImAddress: " + e.ToString());
            }

            // Exceptions also reach this point with an empty result, so a failed call is recorded
            // like a miss.
            if(contactsEx == null || contactsEx.Count == 0)
            {
                lock(m_dictImNotFoundContacts)
                {
                    m_dictImNotFoundContacts[imAddressLower] = System.DateTime.Now;
                    TW("The searched IM Address was added to the black list: " + imAddress);
                }
                return null;
            }

            return new List<Contact>(contactsEx);
        }

        /// <summary>
        /// Runs the single contact overload for each item and writes the returned instance back
        /// into the same slot, so callers that hold the list see the cached objects.
        /// </summary>
        private void UpdatePublicContactsCache(List<ContactEx> contactsEx, bool queueContactEnrichment)
        {
            if (contactsEx != null && contactsEx.Count > 0)
            {
                for (int i = 0; i < contactsEx.Count; i++)
                {
                    ContactEx contactEx = contactsEx[i];
                    contactsEx[i] = UpdatePublicContactsCache(contactEx, queueContactEnrichment);
                }
            }
        }

        /// <summary>
        /// Merges a search result into the public cache and returns the instance callers should
        /// use. A contact whose id is in the private map is returned as passed in and is not
        /// cached. A known ExternalId merges the new data into the cached object with UpdateContact
        /// and returns that older object; an unknown one is added as it is. Enrichment, when asked
        /// for, is queued for the returned instance.
        /// </summary>
        private ContactEx UpdatePublicContactsCache(ContactEx contactEx, bool queueContactEnrichment)
        {
            if (contactEx == null)
            {
                return null;
            }
            
            // Not necessary to add a contact to public list if it's in the private contacts list
            lock (m_dictPrivateContactsById)
            {
                if (m_dictPrivateContactsById.ContainsKey(contactEx.ExternalId))
                {
                    return contactEx;
                }
            }

            ContactEx pubContactEx = contactEx;

            lock (m_dictPublicContactsById)
            {
                if (m_dictPublicContactsById.ContainsKey(pubContactEx.ExternalId))
                {
                    ContactEx oldContact = m_dictPublicContactsById[pubContactEx.ExternalId];
                    oldContact.UpdateContact(pubContactEx);
                    pubContactEx = oldContact;
                }
                else
                {
                    m_dictPublicContactsById.Add(pubContactEx.ExternalId, pubContactEx);
                }
            }

            // An address already in the index keeps its first contact.
            string imAddress = GetImAddressFromContactEx(pubContactEx);
            if (!string.IsNullOrEmpty(imAddress))
            {
                string imAddressLower = imAddress.ToLowerInvariant();
                
                lock (m_dictPublicContactsByImAddress)
                {
                    if (!m_dictPublicContactsByImAddress.ContainsKey(imAddressLower))
                    {
                        m_dictPublicContactsByImAddress.Add(imAddressLower, pubContactEx);
                    }
                }
            }

            if(queueContactEnrichment)
            {
                _taskQueue.Invoke(new EnrichContactDelegate(EnrichContactData), new object[] { pubContactEx });
            }

            return pubContactEx;
        }

        /// <summary>
        /// Returns the UserValue of the first address whose Format is xmp, or null when there is
        /// none or the contact is null.
        /// </summary>
        private string GetImAddressFromContactEx(ContactEx contactEx)
        {
            if (contactEx != null)
            {
                foreach (CommAddr commAddr in contactEx.CommAddrs)
                {
                    if(commAddr.Format == "xmp")
                    {
                        return commAddr.UserValue;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fills in data a search did not return. With LDAP enrichment on and an ldap connector
        /// present, it searches by last and first name for up to 101 results, takes the result with
        /// the same ContactId, loads that result's picture and merges it into contactEx; otherwise
        /// only the picture is loaded. It runs inline from SearchByNumber or on _taskQueue, and
        /// errors are only traced.
        /// </summary>
        private void EnrichContactData(ContactEx contactEx)
        {
            if (contactEx == null || string.IsNullOrEmpty(contactEx.ExternalId))
            {
                return;
            }

            try
            {
                if (m_bEnrichContactWithLdapData && m_bLdapConnectorAvailable)
                {
                    TW("EnrichContactData - Contact: " + contactEx.DisplayName + " - ID: " + contactEx.ExternalId);

                    List<string> searchConnectorIds = GetSearchConnectors();

                    List<string> subTexts = new List<string>();

                    if (!string.IsNullOrEmpty(contactEx.LastName))
                    {
                        subTexts.Add(contactEx.LastName);
                    }

                    if (!string.IsNullOrEmpty(contactEx.FirstName))
                    {
                        subTexts.Add(contactEx.FirstName);
                    }

                    // With no name there is nothing to search for and the contact stays as it is;
                    // the same holds when none of the results has the contact's id.
                    if (subTexts.Count > 0)
                    {
                        List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact> contacts = _contactManagement.ContactConnector.FindContactsByName(subTexts, searchConnectorIds, _contactManagement.MaskContactProperties, 101, false);

                        if (contacts != null && contacts.Count > 0)
                        {
                            foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact contact in contacts)
                            {
                                if (contact.ContactId == contactEx.ExternalId)
                                {
                                    ContactEx enrichedContactEx = _contactManagement.GetContactEx(contact);

                                    if(enrichedContactEx != null)
                                    {
                                        UpdateContactImage(enrichedContactEx);

                                        contactEx.UpdateContact(enrichedContactEx);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    UpdateContactImage(contactEx);
                }
            }
            catch (Exception e)
            {
                TW("Got an exception while executing EnrichContactData: " + e.ToString());
            }
        }

        /// <summary>
        /// Sets contactEx.Image by PictureId, checking the negative list first, then the image
        /// cache, then downloading. Empty bytes or a not-found error put the id on the negative
        /// list until ClearContactCaches; other errors are traced, and the next call tries again.
        /// </summary>
        private void UpdateContactImage(ContactEx contactEx)
        {
            if (contactEx == null || string.IsNullOrEmpty(contactEx.PictureId))
            {
                return;
            }

            try
            {
                TW("UpdateContactImage - Contact: " + contactEx.DisplayName + " - ID: " + contactEx.PictureId);

                // The negative list is checked before the cache, so a known missing picture costs
                // no request.
                lock (m_listContactsWithoutImage)
                {
                    if (m_listContactsWithoutImage.Contains(contactEx.PictureId))
                    {
                        TW("The contact [" + contactEx.DisplayName + "] is in the list of contacts without image.");
                        return;
                    }
                }

                lock (m_dictContactImages)
                {
                    if (m_dictContactImages.ContainsKey(contactEx.PictureId))
                    {
                        TW("The image of contact [" + contactEx.DisplayName + "] is in the image cache.");
                        contactEx.Image = m_dictContactImages[contactEx.PictureId];
                        return;
                    }
                }

                // The download runs without a lock, so two threads can fetch the same picture; the
                // ContainsKey check below lets the later one overwrite the entry instead of
                // throwing.
                byte[] imageBytes = _servletConnectorService.ContactConnector.GetContactImage(contactEx.PictureId);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    TW("Setting image of contact '" + contactEx.DisplayName + "'");
                    Image image = Siemens.Drawing.ImageUtilities.ByteArrayToBitmap(imageBytes);
                    contactEx.Image = image;

                    lock (m_dictContactImages)
                    {
                        if (m_dictContactImages.ContainsKey(contactEx.PictureId))
                        {
                            m_dictContactImages[contactEx.PictureId] = image;
                        }
                        else
                        {
                            m_dictContactImages.Add(contactEx.PictureId, image);
                        }
                    }
                }
                else
                {
                    TW("The contact '" + contactEx.DisplayName + "' has no image.");
                    lock (m_listContactsWithoutImage)
                    {
                        if (!m_listContactsWithoutImage.Contains(contactEx.PictureId))
                        {
                            m_listContactsWithoutImage.Add(contactEx.PictureId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (e is global::ServletConnector.Exceptions.NoContentException || e is global::ServletConnector.Exceptions.NotFoundException)
                {
                    TW("The contact '" + contactEx.DisplayName + "' has no image.");
                    lock (m_listContactsWithoutImage)
                    {
                        if (!m_listContactsWithoutImage.Contains(contactEx.PictureId))
                        {
                            m_listContactsWithoutImage.Add(contactEx.PictureId);
                        }
                    }
                }
                else
                {
                    TW("Got an exception while executing EnrichContactImage: " + e.ToString());
                }
            }
        }

        /// <summary>
        /// Returns a copy, so callers can use it without the lock. An empty list falls back to the
        /// global contact list connector, for example before RetrieveAvailableConnectors has run.
        /// </summary>
        private List<string> GetSearchConnectors()
        {
            List<string> listRet = new List<string>();

            lock (m_searchConnectorsList)
            {
                listRet.AddRange(m_searchConnectorsList);
            }

            if(listRet.Count == 0)
            {
                listRet.Add("svc-globalcontactlist");
            }

            return listRet;
        }

        /// <summary>
        /// Handles a change in the user's own contact list; events for other users are ignored. The
        /// contact is read again: a NORMAL or TEAM contact is added or replaced in the base
        /// collection, both private maps and the presence dictionary. A not-found answer means the
        /// contact was removed, and it is taken out of these again.
        /// </summary>
        private void ServletConnectorService_ContactListChanged(object sender, ServletConnector.ContactChangedEventArgs e)
        {
            TWE("ServletConnectorService_ContactListChanged", null);

            if (_contactManagement.IsConnected)
            {
                if (e.ContactChanged != null && e.ContactChanged.UserId == _servletConnectorService.MyOwnUserId)
                {
                    try
                    {
                        global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact = _servletConnectorService.ContactConnector.GetContactById(e.ContactChanged.ContactId, _contactManagement.MaskContactProperties);

                        // Any other contact type, or no type at all, takes the else branch below.
                        if (servletContact != null && servletContact.ContactType.HasValue && (servletContact.ContactType.Value == global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactType.NORMAL || servletContact.ContactType.Value == global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactType.TEAM))
                        {
                            ContactEx contactEx = _contactManagement.GetContactEx(servletContact);

                            if (contactEx != null)
                            {
                                // The picture loads inline here, before the contact is published,
                                // so the base collection receives it with its image.
                                UpdateContactImage(contactEx);
                                AddBaseContactToContactCollection(contactEx);

                                lock (m_dictPrivateContactsById)
                                {
                                    // For a replaced contact, the old and new group lists are
                                    // compared so that the groups it left or joined get rebuilt.
                                    if (m_dictPrivateContactsById.ContainsKey(e.ContactChanged.ContactId))
                                    {
                                        TW("The contact [" + e.ContactChanged.ContactId + "] was changed.");
                                        ContactEx oldContactEx = m_dictPrivateContactsById[e.ContactChanged.ContactId];
                                        m_dictPrivateContactsById[e.ContactChanged.ContactId] = contactEx;
                                        CheckForGroupChangesOfUpdatedContact(oldContactEx, contactEx);
                                    }
                                    else
                                    {
                                        TW("The contact [" + e.ContactChanged.ContactId + "] was added.");
                                        m_dictPrivateContactsById.Add(contactEx.ExternalId, contactEx);
                                    } 
                                }

                                // An existing entry is overwritten, unlike during initialization,
                                // where the first contact keeps the address.
                                if (!string.IsNullOrEmpty(servletContact.Imaddress))
                                {
                                    string imAddress = servletContact.Imaddress.ToLowerInvariant();

                                    lock (m_dictPrivateContactsByImAddress)
                                    {
                                        if (m_dictPrivateContactsByImAddress.ContainsKey(imAddress))
                                        {
                                            m_dictPrivateContactsByImAddress[imAddress] = contactEx;
                                        }
                                        else
                                        {
                                            m_dictPrivateContactsByImAddress.Add(imAddress, contactEx);
                                        }
                                    }
                                }

                                // Stores a presence record only if the contact has both a work
                                // e-mail and a presence id; the event fires only in that case.
                                OccaContact occaContact = GetOccaContactAndUpdateList(servletContact);

                                if (PresenceStateChanged != null && occaContact != null)
                                {
                                    PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
                                }
                            }
                        }
                        else
                        {
                            // MyOwnUserId can has the own contactId or user contactId. If is user contactId, get the new contact image 

                            if (_servletConnectorService.GetUser().ContactId == e.ContactChanged.ContactId)
                            {
                                UpdateMyContactImage();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A NoContentException or NotFoundException on the read is how a deletion
                        // shows up.
                        if (ex is global::ServletConnector.Exceptions.NoContentException || ex is global::ServletConnector.Exceptions.NotFoundException)
                        {
                            TW("The contact [" + e.ContactChanged.ContactId + "] was removed.");

                            ContactEx removedContactEx = null;
                            lock (m_dictPrivateContactsById)
                            {
                                if (m_dictPrivateContactsById.ContainsKey(e.ContactChanged.ContactId))
                                {
                                    removedContactEx = m_dictPrivateContactsById[e.ContactChanged.ContactId];
                                    m_dictPrivateContactsById.Remove(e.ContactChanged.ContactId);
                                }
                            }

                            if (removedContactEx != null)
                            {
                                RemoveBaseContactFromContactCollection(removedContactEx);

                                // The groups the removed contact belonged to are rebuilt, so it
                                // disappears from them.
                                UpdateGroupsByGroupIdList(removedContactEx.GetGroupIdList());

                                string imAddress = GetImAddressFromContactEx(removedContactEx);

                                if (!string.IsNullOrEmpty(imAddress))
                                {
                                    string imAddressLower = imAddress.ToLowerInvariant();

                                    lock (m_dictPrivateContactsByImAddress)
                                    {
                                        if (m_dictPrivateContactsByImAddress.ContainsKey(imAddressLower))
                                        {
                                            m_dictPrivateContactsByImAddress.Remove(imAddressLower);
                                        }
                                    }
                                }

                                OccaContact occaContact = null;

                                // With presence of all users on, the record stays in the
                                // dictionary and keeps its state. Otherwise it is set to PS_EMPTY
                                // and announced, so listeners clear it.
                                if (!m_bPresenceOfAll)
                                {
                                    string occaId = removedContactEx.CustomFields["SymUserId"];

                                    if (!string.IsNullOrEmpty(occaId))
                                    {
                                        lock (m_dictOccaContacts)
                                        {
                                            if (m_dictOccaContacts.ContainsKey(occaId))
                                            {
                                                occaContact = m_dictOccaContacts[occaId];

                                                occaContact.PresenceState = Siemens.Symphonia.Services.PresenceService.PresenceManagement31.UserStatus.PS_EMPTY;
                                            }
                                        }
                                    }
                                }

                                if (PresenceStateChanged != null && occaContact != null)
                                {
                                    PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
                                }
                            }
                        }
                        else
                        {
                            Failure.DoException(ex);
                        }
                    }
                }
            }

            TWL("ServletConnectorService_ContactListChanged", null);
        }

        /// <summary>
        /// Loads the own user's picture into ContactManager.MyOwn; an empty answer clears it.
        /// Exceptions reach the catch in ServletConnectorService_ContactListChanged.
        /// </summary>
        private void UpdateMyContactImage()
        {
            byte[] newImageBytes = _servletConnectorService.ContactConnector.GetContactImage(_servletConnectorService.GetUser().ContactId);

            if (newImageBytes != null && newImageBytes.Length > 0)
            {
                Image image = Siemens.Drawing.ImageUtilities.ByteArrayToBitmap(newImageBytes);

                Siemens.OptiClient.Base.Contacts.ContactManager.MyOwn.Image = image;
            }
            else
            {
                Siemens.OptiClient.Base.Contacts.ContactManager.MyOwn.Image = null;
            }
        }

        /// <summary>
        /// Collects the groups that appear in only one of the two lists and rebuilds them. Example:
        /// old groups g1 and g2 and new groups g2 and g3 give g3 and g1 to update, while g2 is left
        /// alone. Errors are reported, not thrown.
        /// </summary>
        private void CheckForGroupChangesOfUpdatedContact(ContactEx oldContactEx, ContactEx newContactEx)
        {
            // Check group changes and update the affected user contacts
            try
            {
                List<string> groupIdToUpdate = new List<string>();
                List<string> oldGroupIdList = oldContactEx.GetGroupIdList();
                List<string> newGroupIdList = newContactEx.GetGroupIdList();

                foreach (string groupId in newGroupIdList)
                {
                    if (!oldGroupIdList.Contains(groupId))
                    {
                        groupIdToUpdate.Add(groupId);
                    }
                }

                foreach (string groupId in oldGroupIdList)
                {
                    if (!newGroupIdList.Contains(groupId))
                    {
                        groupIdToUpdate.Add(groupId);
                    }
                }

                UpdateGroupsByGroupIdList(groupIdToUpdate);
            }
            catch(Exception e)
            {
                Failure.DoException(e);
            }
        }

        /// <summary>
        /// Rebuilds the given local groups from one fresh GetGroups call. Ids that are not in
        /// UCGroups are skipped, so this never adds groups, and a local group missing from the
        /// server answer is left unchanged.
        /// </summary>
        private void UpdateGroupsByGroupIdList(List<string> groupsToUpdate)
        {
            try
            {
                if (groupsToUpdate != null && groupsToUpdate.Count > 0)
                {
                    // If GetGroups throws, the catch reports it and no group is updated.
                    List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup> servletContactGroups = _servletConnectorService.ContactConnector.GetGroups();
                
                    UCGroupCollection ucUserGroupList = Siemens.OptiClient.Base.Contacts.ContactManager.UCGroups;

                    foreach (string groupId in groupsToUpdate)
                    {
                        UCGroup ucGroup = ucUserGroupList.GetGroup(groupId);

                        if (ucGroup != null)
                        {
                            foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup contactGroup in servletContactGroups)
                            {
                                if (contactGroup.GroupId == groupId)
                                {
                                    UCGroup updUCGroup = CreateUCGroupFromContactGroup(contactGroup);
                                    ucUserGroupList.UpdateUCGroup(updUCGroup);
                                    // Shrinks the list for the remaining ids. Changing the list
                                    // inside its foreach works only because the loop breaks right
                                    // after.
                                    servletContactGroups.Remove(contactGroup);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
        }

        /// <summary>
        /// Handles a group change in the user's own contact list. An empty GroupId is treated as a
        /// removal, and local groups absent from the server list are removed. A given GroupId is
        /// updated in place if it is known locally and added otherwise; if the server no longer
        /// lists it, nothing happens.
        /// </summary>
        private void ServletConnectorService_ContactGroupChanged(object sender, ServletConnector.GroupChangedEventArgs e)
        {
            TWE("ServletConnectorService_ContactGroupChanged", null);
            if (_contactManagement.IsConnected)
            {
                if (e.GroupChanged != null && e.GroupChanged.UserId == _servletConnectorService.MyOwnUserId)
                {
                    try
                    {
                        string changedGroupId = e.GroupChanged.GroupId;

                        List<global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup> servletContactGroups = _servletConnectorService.ContactConnector.GetGroups();

                        UCGroupCollection ucUserGroupList = Siemens.OptiClient.Base.Contacts.ContactManager.UCGroups;


                        // Example: with local groups a, b and c and server groups a and c, only b
                        // remains in groupIds after the loop and is removed.
                        if (string.IsNullOrEmpty(changedGroupId))
                        {
                            List<string> groupIds = new List<string>();
                            foreach(UCGroup group in ucUserGroupList.Groups)
                            {
                                groupIds.Add(group.GroupId);
                            }

                            foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup servletContactGroup in servletContactGroups)
                            {
                                if (groupIds.Contains(servletContactGroup.GroupId))
                                {
                                    groupIds.Remove(servletContactGroup.GroupId);
                                }
                            }

                            foreach (string removedGroup in groupIds)
                            {
                                TW("ServletConnectorService_ContactGroupChanged - Group removed: " + ucUserGroupList.GetGroup(removedGroup));
                                ucUserGroupList.RemoveUCGroup(removedGroup);
                            }
                        }
                        else
                        {
                            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup changedServletContactGrup = null;
                            foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup contactGroup in servletContactGroups)
                            {
                                if (contactGroup.GroupId == changedGroupId)
                                {
                                    changedServletContactGrup = contactGroup;
                                    break;
                                }
                            }

                            if (changedServletContactGrup != null)
                            {
                                UCGroup oldUCUserGroup = ucUserGroupList.GetGroup(changedGroupId);

                                // UpdateUCGroup receives a freshly built group, so its member list
                                // follows the current private map.
                                if (oldUCUserGroup != null)
                                {
                                    TW("ServletConnectorService_ContactGroupChanged - Group updated: " + oldUCUserGroup);

                                    UCGroup newUCUserGroup = CreateUCGroupFromContactGroup(changedServletContactGrup);

                                    ucUserGroupList.UpdateUCGroup(newUCUserGroup);
                                }
                                else
                                {
                                    AddUCGroupToBaseUCGroupsCollection(changedServletContactGrup);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Failure.DoDevelopmentRequest(ex);
                    }
                }
            }
            TWL("ServletConnectorService_ContactGroupChanged", null);
        }

        private void AddUCGroupToBaseUCGroupsCollection(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup contactGroup)
        {
            UCGroup ucGroup = CreateUCGroupFromContactGroup(contactGroup);

            if (ucGroup != null)
            {
                TW("AddUCGroupToBaseUCGroupsCollection - Group added: " + ucGroup);
                Siemens.OptiClient.Base.Contacts.ContactManager.UCGroups.AddUCGroup(ucGroup);
            }
        }

        /// <summary>
        /// Builds a UCGroup whose members are resolved only through the private map. Ids not in it
        /// are skipped, so groups built before InitializeContactLists come out empty. Returns null
        /// for a null group.
        /// </summary>
        private UCGroup CreateUCGroupFromContactGroup(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ContactGroup contactGroup)
        {
            if(contactGroup == null)
            {
                return null;
            }

            UCGroup ucGroup = new UCGroup(contactGroup.GroupId, contactGroup.DisplayName);

            if (contactGroup.ContactId != null && contactGroup.ContactId.Length > 0)
            {
                lock (m_dictPrivateContactsById)
                {
                    foreach (string contactId in contactGroup.ContactId)
                    {
                        ContactEx ucContact = null;

                        if (m_dictPrivateContactsById.TryGetValue(contactId, out ucContact))
                        {
                            ucGroup.AddContact(ucContact);
                        }
                    }
                }
            }

            return ucGroup;
        }

        /// <summary>
        /// Applies a presence push to the private contact, the public contact and the first team
        /// member with that presence id, then updates and announces the presence record. The push
        /// is ignored without presence permission, without a new state or presence id, or when the
        /// state carries none of combined, user or IM presence.
        /// </summary>
        private void ServletConnectorService_PresenceChanged(object sender, ServletConnector.PresenceChangedEventArgs e)
        {
            TWE("ServletConnectorService_PresenceChanged", null);

            if (!_contactManagement.PresencePermission)
            {
                TWL("ServletConnectorService_PresenceChanged", "Ignoring presence change because the user has no presence permission.");
            }
            else if (e.PresenceChanged.NewState != null && !string.IsNullOrEmpty(e.PresenceChanged.Presenceuid))
            {
                bool isCombinedPresenceChanged = false;
                bool isImPresenceChanged = false;
                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState presenceState = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserPresenceState.PresenceState.Unavailable;

                // Combined presence is preferred over user presence. Either one sets
                // isCombinedPresenceChanged and supplies presenceState for the presence record.
                if (e.PresenceChanged.NewState.CombinedPresence != null && e.PresenceChanged.NewState.CombinedPresence.State.HasValue)
                {
                    TW("ServletConnectorService_PresenceChanged - UserId: " + e.PresenceChanged.Presenceuid + ", New CombinedPresence state: " + e.PresenceChanged.NewState.CombinedPresence.State.Value.ToString());
                    isCombinedPresenceChanged = true;
                    presenceState = e.PresenceChanged.NewState.CombinedPresence.State.Value;
                }
                else if (e.PresenceChanged.NewState.UserPresence != null && e.PresenceChanged.NewState.UserPresence.State.HasValue)
                {
                    TW("ServletConnectorService_PresenceChanged - UserId: " + e.PresenceChanged.Presenceuid + ", New UserPresence state: " + e.PresenceChanged.NewState.UserPresence.State.Value.ToString());
                    isCombinedPresenceChanged = true;
                    presenceState = e.PresenceChanged.NewState.UserPresence.State.Value;
                }

                // IM presence alone updates the contacts below but neither touches the presence
                // record nor raises the event.
                if (e.PresenceChanged.NewState.ImPresence != null && e.PresenceChanged.NewState.ImPresence.HasValue)
                {
                    TW("ServletConnectorService_PresenceChanged - UserId: " + e.PresenceChanged.Presenceuid + ", New ImPresence state: " + e.PresenceChanged.NewState.ImPresence.Value.ToString());
                    isImPresenceChanged = true;
                }

                if (!isCombinedPresenceChanged && !isImPresenceChanged)
                {
                    TWL("ServletConnectorService_PresenceChanged", "Ignoring presence change because the event has no presence change.");
                    return;
                }

                // The whole NewState is handed to SetPresenceStateContactEx, not just
                // presenceState.
                ContactEx contactEx = GetContactByUserId(e.PresenceChanged.Presenceuid);
                if (contactEx != null)
                {
                    TW("Setting the new presence state of private contact: " + contactEx.ExternalId);
                    _contactManagement.SetPresenceStateContactEx(contactEx, e.PresenceChanged.NewState);
                }

                ContactEx publicContactEx = GetPublicContactByUserId(e.PresenceChanged.Presenceuid);
                if (publicContactEx != null)
                {
                    TW("Setting the new presence state of public contact: " + publicContactEx.ExternalId);
                    _contactManagement.SetPresenceStateContactEx(publicContactEx, e.PresenceChanged.NewState);
                }

                ContactEx foundTeamMember = null;

                // Linear scan by SymUserId; only the first matching team member is updated.
                lock (m_dictTeamContacts)
                {
                    foreach (ContactEx teamMember in m_dictTeamContacts.Values)
                    {
                        if (e.PresenceChanged.Presenceuid == teamMember.CustomFields["SymUserId"])
                        {
                            foundTeamMember = teamMember;
                            break;
                        }
                    }
                }

                if (foundTeamMember != null)
                {
                    TW("Setting the new presence state of team contact: " + foundTeamMember.ExternalId);
                    _contactManagement.SetPresenceStateContactEx(foundTeamMember, e.PresenceChanged.NewState);
                }

                // Only records already in m_dictOccaContacts are announced, and the handlers run
                // while that lock is held.
                if (isCombinedPresenceChanged && PresenceStateChanged != null)
                {
                    lock (m_dictOccaContacts)
                    {
                        OccaContact occaContact = null;
                        if (m_dictOccaContacts.TryGetValue(e.PresenceChanged.Presenceuid, out occaContact))
                        {
                            try
                            {
                                // PresenceHelper maps the server state onto the record's status. A
                                // failure in the mapping or in a handler is reported and does not
                                // stop the method.
                                occaContact.PresenceState = PresenceHelper.GetStatusByPresenceState(presenceState);

                                PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
                            }
                            catch(Exception ex)
                            {
                                Failure.DoDevelopmentRequest(ex);
                            }
                        }
                    }
                }

                TWL("ServletConnectorService_PresenceChanged", null);
            }
        }

        /// <summary>
        /// Refreshes one team in ContactManager.UCTeams after a server update. The invitation
        /// notice is removed once the user's own membership is no longer Invited. The team is then
        /// read again: a known team is rebuilt and a new one added, a not-found answer removes it,
        /// and an internal server error removes both the team and its notice.
        /// </summary>
        private void ServletConnectorService_TeamUpdated(object sender, ServletConnector.TeamUpdateEventArgs e)
        {
            TWE("ServletConnectorService_TeamUpdated", null);
            if (_contactManagement.IsConnected)
            {
                if (e.TeamUpdate != null && e.TeamUpdate.Team != null)
                {
                    try
                    {
                        string updateTeamId = e.TeamUpdate.Team.Id;

                        UCGroupCollection ucUserGroupList = Siemens.OptiClient.Base.Contacts.ContactManager.UCTeams;

                        try
                        {
                            // Only the member flagged as the user decides whether the notice goes.
                            foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Member member in e.TeamUpdate.Team.Members)
                            {
                                if (member.Me == true)
                                {
                                    if (member.State != global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Member.MemberState.Invited)
                                    {
                                        ucUserGroupList.RemoveNotification(updateTeamId);
                                        TW("ServletConnectorService_TeamUpdated - RemoveNotification - GroupId: " + updateTeamId + " Name: " + e.TeamUpdate.Team.Name);
                                    }
                                }
                            }

                            global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Team servletTeam = _servletConnectorService.TeamConnector.GetTeam(updateTeamId);

                            UCGroup oldUCTeam = ucUserGroupList.GetGroup(updateTeamId);

                            if (oldUCTeam != null)
                            {
                                TW("ServletConnectorService_TeamUpdated - Team updated: " + oldUCTeam);

                                UCGroup newUCTeam = CreateUCGroupFromTeam(servletTeam);

                                ucUserGroupList.UpdateUCGroup(newUCTeam);
                            }
                            else
                            {
                                AddUCGroupToBaseUCTeamsCollection(servletTeam);
                            }
                        }
                        catch (Exception servletEx)
                        {
                            if (servletEx is global::ServletConnector.Exceptions.NoContentException || servletEx is global::ServletConnector.Exceptions.NotFoundException)
                            {
                                TW("ServletConnectorService_TeamUpdated - Team removed: " + updateTeamId);
                                ucUserGroupList.RemoveUCGroup(updateTeamId);
                            }
                            else if(servletEx is global::ServletConnector.Exceptions.InternalServerErrorException)
                            {
                                TW("ServletConnectorService_TeamUpdated - Got a Internal Server Error. Removing Team: " + updateTeamId);
                                ucUserGroupList.RemoveUCGroup(updateTeamId);

                                TW("ServletConnectorService_TeamUpdated - RemoveNotification - GroupId: " + updateTeamId + " Name: " + e.TeamUpdate.Team.Name);
                                ucUserGroupList.RemoveNotification(updateTeamId);
                            }
                            else
                            {
                                Failure.DoDevelopmentRequest(servletEx);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Failure.DoDevelopmentRequest(ex);
                    }
                }
            }
            TWL("ServletConnectorService_TeamUpdated", null);
        }

        /// <summary>
        /// Handles only MEMBERINVITED events. The inviter's name comes from the private list, else
        /// from a server user search as given name plus last name, else it stays empty; then
        /// ContactManager.TeamMemberInvitation is raised. Only the first Content entry is read, and
        /// the user's answer comes back through ContactManager_Accepted.
        /// </summary>
        private void ServletConnectorService_TeamMember(object sender, ServletConnector.TeamMemberEventArgs e)
        {
            if (_contactManagement.IsConnected)
            {
                if (e.TeamMember != null)
                {
                    try
                    {
                        if (e.TeamMember.Type != null)
                        {
                            if (e.TeamMember.Type == global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.TeamEvent.MemberEvent.MemberEventType.MEMBERINVITED)
                            {
                                Contact ucContact = GetContactByUserId(e.TeamMember.Content[0].InitiatorUserId);
                                BasicContactDTO[] dtoContacts = null;
                                string userDisplayName = "";
                                if (ucContact != null)
                                {
                                    userDisplayName = ucContact.DisplayName;
                                }
                                else
                                {
                                    dtoContacts = _contactManagement.FindContactBySymUser(e.TeamMember.Content[0].InitiatorUserId, 1);
                                    if (dtoContacts != null && dtoContacts.Length > 0)
                                    {
                                        userDisplayName = dtoContacts[0].givenName + " " + dtoContacts[0].lastName;
                                    }
                                }
                                Siemens.OptiClient.Base.Contacts.ContactManager.TeamMemberInvitation(userDisplayName, e.TeamMember.Content[0].TeamId, e.TeamMember.Content[0].TeamName);
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        Failure.DoDevelopmentRequest(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the built team to ContactManager.UCTeams; a null team from CreateUCGroupFromTeam is
        /// skipped.
        /// </summary>
        private void AddUCGroupToBaseUCTeamsCollection(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Team servletTeam)
        {
            UCGroup ucTeam = CreateUCGroupFromTeam(servletTeam);

            if (ucTeam != null)
            {

                TW("AddUCGroupToBaseUCTeamsCollection - Team added: " + ucTeam);
                Siemens.OptiClient.Base.Contacts.ContactManager.UCTeams.AddUCGroup(ucTeam);
            }
        }

        /// <summary>
        /// Builds a UCGroup for a team, leaving out the own user. Each member is looked up in the
        /// private map, then in m_dictTeamContacts, and finally read from the server and stored in
        /// m_dictTeamContacts. A server error here ends the build and reaches the caller as an
        /// exception.
        /// </summary>
        private UCGroup CreateUCGroupFromTeam(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Team servletTeam)
        {
            if (servletTeam == null)
            {
                return null;
            }

            UCGroup ucTeam = new UCGroup(servletTeam.Id, servletTeam.Name);

            if (servletTeam.Members != null && servletTeam.Members.Length > 0)
            {
                foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Member tmember in servletTeam.Members)
                {
                    if (tmember.UserId == _servletConnectorService.MyOwnUserId)
                    {
                        // Dont add my own user
                        continue;
                    }

                    ContactEx foundTeamContactEx = null;

                    lock (m_dictPrivateContactsById)
                    {
                        if (m_dictPrivateContactsById.TryGetValue(tmember.ContactId, out foundTeamContactEx))
                        {
                            ucTeam.AddContact(foundTeamContactEx);
                        }
                    }

                    if (foundTeamContactEx == null)
                    {
                        lock (m_dictTeamContacts)
                        {
                            if (m_dictTeamContacts.TryGetValue(tmember.ContactId, out foundTeamContactEx))
                            {
                                ucTeam.AddContact(foundTeamContactEx);
                            }
                            else
                            {
                                // The server call runs while m_dictTeamContacts is locked, so
                                // presence updates for team members wait for it.
                                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact = _servletConnectorService.ContactConnector.GetContactById(tmember.ContactId, _contactManagement.MaskContactProperties);

                                if (servletContact != null)
                                {
                                    foundTeamContactEx = _contactManagement.GetContactEx(servletContact);

                                    ucTeam.AddContact(foundTeamContactEx);

                                    // Keyed by the member's ContactId, the same key the lookup
                                    // above uses.
                                    m_dictTeamContacts.Add(tmember.ContactId, foundTeamContactEx);
                                }
                            }
                        }
                    }
                }
            }

            return ucTeam;
        }

        /// <summary>
        /// Builds a presence record from a proto contact and stores it under Presenceuid. Returns
        /// null without storing anything when the work e-mail or the presence id is missing. With
        /// presence of all users on, a stored address also leaves the non UC list.
        /// </summary>
        private OccaContact GetOccaContactAndUpdateList(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Contact servletContact)
        {
            OccaContact occaContact = null;
            lock (m_dictOccaContacts)
            {
                if (!string.IsNullOrEmpty(servletContact.WorkEmail) && !string.IsNullOrEmpty(servletContact.Presenceuid))
                {
                    occaContact = _contactManagement.GetOccaContact(servletContact);

                    if (m_dictOccaContacts.ContainsKey(servletContact.Presenceuid))
                    {
                        m_dictOccaContacts[servletContact.Presenceuid] = occaContact;
                    }
                    else
                    {
                        m_dictOccaContacts.Add(servletContact.Presenceuid, occaContact);
                    }

                    if(m_bPresenceOfAll)
                    {
                        lock (m_listNonUcUsers)
                        {
                            if (m_listNonUcUsers.Contains(servletContact.WorkEmail))
                            {
                                m_listNonUcUsers.Remove(servletContact.WorkEmail);
                            }
                        }
                    }
                }
            }
            return occaContact;
        }

        /// <summary>
        /// Same as above for a ready record, stored under UserId. The record is returned even when
        /// it is not stored because its e-mail or UserId is missing.
        /// </summary>
        private OccaContact GetOccaContactAndUpdateList(OccaContact occaContact)
        {
            lock (m_dictOccaContacts)
            {
                if (!string.IsNullOrEmpty(occaContact.WorkEmail) && !string.IsNullOrEmpty(occaContact.UserId))
                {
                    if (m_dictOccaContacts.ContainsKey(occaContact.UserId))
                    {
                        m_dictOccaContacts[occaContact.UserId] = occaContact;
                    }
                    else
                    {
                        m_dictOccaContacts.Add(occaContact.UserId, occaContact);
                    }

                    if (m_bPresenceOfAll)
                    {
                        lock (m_listNonUcUsers)
                        {
                            if (m_listNonUcUsers.Contains(occaContact.WorkEmail))
                            {
                                m_listNonUcUsers.Remove(occaContact.WorkEmail);
                            }
                        }
                    }
                }
            }

            return occaContact;
        }

        /// <summary>
        /// Removing first keeps one entry per ExternalId in ContactManager.Contacts when a contact
        /// is loaded again. Errors are reported, not thrown.
        /// </summary>
        private void AddBaseContactToContactCollection(ContactEx contactEx)
        {
            try
            {
                if (contactEx != null)
                {
                    RemoveBaseContactFromContactCollection(contactEx);

                    Siemens.OptiClient.Base.Contacts.ContactManager.Contacts.Add(contactEx);
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
        }

        private void RemoveBaseContactFromContactCollection(ContactEx contactEx)
        {
            try
            {
                if (contactEx != null)
                {
                    //
                    // Problem: in case of an external ID change, a new contact is added and the old contact is removed.
                    //          In this case the CustomFields from the contact have to also removed. 
                    //
                    Siemens.OptiClient.Base.Contacts.ContactManager.ContactList contactList = Siemens.OptiClient.Base.Contacts.ContactManager.Contacts;

                    Siemens.OptiClient.Base.Contacts.Contact contactDelete = contactList.GetItemByExternalId(contactEx.ExternalId);
                    if (contactDelete != null)
                    {
                        contactDelete.CustomFields.Clear();

                        contactList.Remove(contactDelete);
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
        }

        /// <summary>
        /// Returns the presence record for an e-mail, or null. Known records match on work or home
        /// e-mail, case sensitive. With presence of all users on, a cached contact with a SymUserId
        /// yields a record at once; otherwise a subscription is queued and this call returns null,
        /// with the result arriving later through PresenceStateChanged. With the switch off, an
        /// unknown address simply gives null.
        /// </summary>
        public OccaContact GetOccaContactByEmailAndSubscribePresence(string email)
        {
            TWE("GetOccaContactByEmailAndSubscribePresence", "E-mail: " + email);

            OccaContact occaContact = null;

            try
            {
                if (!string.IsNullOrEmpty(email))
                {
                    lock (m_dictOccaContacts)
                    {
                        foreach (OccaContact occaContactItem in m_dictOccaContacts.Values)
                        {
                            if (occaContactItem.WorkEmail == email || occaContactItem.HomeEmail == email)
                            {
                                occaContact = occaContactItem;
                                break;
                            }
                        }

                        if(m_bPresenceOfAll && occaContact == null)
                        {
                            ContactEx contactEx = GetContactByEmail(email, true);

                            if(contactEx != null && contactEx.CustomFields.ContainsKey("SymUserId"))
                            {
                                // Stored right away under its UserId, so later calls find it in
                                // the loop above.
                                occaContact = _contactManagement.GetOccaContact(contactEx);

                                if (m_dictOccaContacts.ContainsKey(occaContact.UserId))
                                {
                                    m_dictOccaContacts[occaContact.UserId] = occaContact;
                                }
                                else
                                {
                                    m_dictOccaContacts.Add(occaContact.UserId, occaContact);
                                }
                            }
                            else
                            {
                                _taskQueue.Invoke(new SubscribeOccaPresenceAsyncDelegate(SubscribeOccaPresenceAsync), new object[] { email });
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }

            TWL("GetOccaContactByEmailAndSubscribePresence", "E-mail: " + email);

            return occaContact;
        }

        /// <summary>
        /// Queued by GetOccaContactByEmailAndSubscribePresence. Searches the global contact list
        /// for one contact with a SymUserId. Failing that, it asks m_contactLync unless the address
        /// is already known to be missing there, and records misses in m_listNonLyncUsers for
        /// ContactLync_Connected. The event fires after the lock is released, and only when a
        /// record was found.
        /// </summary>
        private void SubscribeOccaPresenceAsync(string email)
        {
            TWE("SubscribeOccaPresenceAsync", "E-mail: " + email);

            try
            {
                if (!string.IsNullOrEmpty(email))
                {
                    OccaContact occaContact = null;

                    // The server search runs with m_dictOccaContacts locked, so presence pushes
                    // and lookups wait for it.
                    lock (m_dictOccaContacts)
                    {
                        List<string> searchConnectorIds = new List<string>(1);
                        searchConnectorIds.Add("svc-globalcontactlist");

                        // mustHavePresence limits cache hits to contacts with a SymUserId; the
                        // returned contact is still checked for that key below.
                        IList<Contact> contacts = SearchByEmail(email, 1, searchConnectorIds, true, false);
                        if (contacts != null && contacts.Count > 0 && contacts[0].CustomFields.ContainsKey("SymUserId"))
                        {
                            occaContact = _contactManagement.GetOccaContact(contacts[0]);

                            if (m_dictOccaContacts.ContainsKey(occaContact.UserId))
                            {
                                m_dictOccaContacts[occaContact.UserId] = occaContact;
                            }
                            else
                            {
                                m_dictOccaContacts.Add(occaContact.UserId, occaContact);
                            }
                        }
                        else
                        {
                            bool bInList;

                            lock (m_listNonLyncUsers)
                            {
                                bInList = m_listNonLyncUsers.Contains(email);
                            }

                            if (!bInList)
                            {
                                occaContact = FindLyncContactByEmail(email);

                                if (occaContact != null && !string.IsNullOrEmpty(occaContact.UserId))
                                {
                                    if (m_dictOccaContacts.ContainsKey(occaContact.UserId))
                                    {
                                        m_dictOccaContacts[occaContact.UserId] = occaContact;
                                    }
                                    else
                                    {
                                        m_dictOccaContacts.Add(occaContact.UserId, occaContact);
                                    }
                                }
                                else
                                {
                                    lock (m_listNonLyncUsers)
                                    {
                                        if (!m_listNonLyncUsers.Contains(email))
                                        {
                                            m_listNonLyncUsers.Add(email);
                                            TW("Added the e-mail address <" + email + "> to the Non Lync User list");
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (PresenceStateChanged != null && occaContact != null)
                    {
                        PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
            TWL("SubscribeOccaPresenceAsync", "E-mail: " + email);
        }

        /// <summary>
        /// Returns null unless the ContactStatusLync source exists and reports its client as
        /// connected.
        /// </summary>
        private OccaContact FindLyncContactByEmail(string email)
        {
            OccaContact occaContact = null;

            if (m_contactLync != null && m_contactLync.IsLyncClientConnected)
            {
                occaContact = m_contactLync.FindLyncContactByEmail(email);
            }

            return occaContact;
        }

        /// <summary>
        /// Linear scan for a mailto address, comparing both sides lowercased; private contacts win
        /// over public ones. With mustHavePresence, contacts without a SymUserId are skipped. The
        /// cost grows with the size of both caches.
        /// </summary>
        private ContactEx GetContactByEmail(string email, bool mustHavePresence = false)
        {
            if (!string.IsNullOrEmpty(email))
            {
                string emailLower = email.ToLowerInvariant();

                lock (m_dictPrivateContactsById)
                {
                    if (m_dictPrivateContactsById.Count > 0)
                    {
                        foreach (ContactEx contactEx in m_dictPrivateContactsById.Values)
                        {
                            if (mustHavePresence && !contactEx.CustomFields.ContainsKey("SymUserId"))
                            {
                                continue;
                            }

                            foreach (CommAddr commAddr in contactEx.CommAddrs)
                            {
                                if (commAddr.Format == "mailto" && commAddr.UserValue.ToLowerInvariant() == emailLower)
                                {
                                    return contactEx;
                                }
                            }
                        }
                    }
                }

                lock (m_dictPublicContactsById)
                {
                    if (m_dictPublicContactsById.Count > 0)
                    {
                        foreach (ContactEx contactEx in m_dictPublicContactsById.Values)
                        {
                            if (mustHavePresence && !contactEx.CustomFields.ContainsKey("SymUserId"))
                            {
                                continue;
                            }

                            foreach (CommAddr commAddr in contactEx.CommAddrs)
                            {
                                if (commAddr.Format == "mailto" && commAddr.UserValue.ToLowerInvariant() == emailLower)
                                {
                                    return contactEx;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Expects an address that is already lowercased, as both maps are keyed that way; private
        /// wins over public.
        /// </summary>
        private ContactEx GetContactByImAddress(string imAddress)
        {
            if (!string.IsNullOrEmpty(imAddress))
            {
                lock (m_dictPrivateContactsByImAddress)
                {
                    if (m_dictPrivateContactsByImAddress.ContainsKey(imAddress))
                    {
                        return m_dictPrivateContactsByImAddress[imAddress];
                    }
                }

                lock (m_dictPublicContactsByImAddress)
                {
                    if (m_dictPublicContactsByImAddress.ContainsKey(imAddress))
                    {
                        return m_dictPublicContactsByImAddress[imAddress];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Compares tel addresses after reducing both the searched number and each stored number
        /// with E164AdressTranslator.Reduce in the same way, so numbers written in formats that
        /// reduce alike match. Private contacts are scanned first, then public ones.
        /// </summary>
        private ContactEx GetContactByONS(string onsNumber)
        {
            if (!string.IsNullOrEmpty(onsNumber))
            {
                string onsR = Siemens.Communication.E164AdressTranslator.Reduce(onsNumber, false);
                
                lock (m_dictPrivateContactsById)
                {
                    if (m_dictPrivateContactsById.Count > 0)
                    {
                        foreach (ContactEx contactEx in m_dictPrivateContactsById.Values)
                        {
                            foreach (CommAddr commAddr in contactEx.CommAddrs)
                            {
                                if (commAddr.Format == "tel")
                                {
                                    string val = Siemens.Communication.E164AdressTranslator.Reduce(commAddr.UserValue, false);
                                    if (val == onsR)
                                    {
                                        return contactEx;
                                    }
                                }
                            }
                        }
                    }
                }

                lock (m_dictPublicContactsById)
                {
                    if (m_dictPublicContactsById.Count > 0)
                    {
                        foreach (ContactEx contactEx in m_dictPublicContactsById.Values)
                        {
                            foreach (CommAddr commAddr in contactEx.CommAddrs)
                            {
                                if (commAddr.Format == "tel")
                                {
                                    string val = Siemens.Communication.E164AdressTranslator.Reduce(commAddr.UserValue, false);
                                    if (val == onsR)
                                    {
                                        return contactEx;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds a private contact whose SymUserId custom field equals the id, by linear scan.
        /// Public contacts are found by GetPublicContactByUserId.
        /// </summary>
        internal ContactEx GetContactByUserId(string userId)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                lock (m_dictPrivateContactsById)
                {
                    foreach (ContactEx contact in m_dictPrivateContactsById.Values)
                    {
                        if (contact.CustomFields["SymUserId"] == userId)
                        {
                            return contact;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same scan over the public cache, used by ServletConnectorService_PresenceChanged.
        /// </summary>
        private ContactEx GetPublicContactByUserId(string userId)
        {
            if (!string.IsNullOrEmpty(userId))
            {
                lock (m_dictPublicContactsById)
                {
                    foreach (ContactEx contact in m_dictPublicContactsById.Values)
                    {
                        if (contact.CustomFields["SymUserId"] == userId)
                        {
                            return contact;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Drops everything learned from searches: the public cache and its IM index, both negative
        /// address lists, the missing picture list and the image cache. Private contacts, presence
        /// records, team members and the IM miss list stay.
        /// </summary>
        public override void ClearContactCaches()
        {
            TWE("ClearCaches", null);

            lock (m_dictPublicContactsById)
            {
                m_dictPublicContactsById.Clear();
            }

            lock (m_dictPublicContactsByImAddress)
            {
                m_dictPublicContactsByImAddress.Clear();
            }

            lock (m_listNonUcUsers)
            {
                m_listNonUcUsers.Clear();
            }

            lock (m_listNonLyncUsers)
            {
                m_listNonLyncUsers.Clear();
            }

            lock (m_listContactsWithoutImage)
            {
                m_listContactsWithoutImage.Clear();
            }

            lock (m_dictContactImages)
            {
                m_dictContactImages.Clear();
            }

            TWL("ClearCaches", null);
        }

        /// <summary>
        /// Hands the out of office request for the address to the MSGraphConnector; no answer comes
        /// back through this method.
        /// </summary>
        public override void RequestOoO(string email)
        {
            TWE("ContactDirectoryService - RequestOoO - email: ", email);

            _servletConnectorService.MSGraphConnector.GetOoOAsync(email);
        }

        /// <summary>
        /// Entry trace helper: writes the name followed by (E), and the parameters when they are
        /// given.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (string.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E)");
            }
            else
            {
                TW(sName + " (E) - " + sParameters);
            }
        }

        /// <summary>
        /// Exit trace helper: writes the name followed by (L), and the ToString of a non-null
        /// return value.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
            {
                TW(sName + " (L)");
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }

        /// <summary>
        /// All trace output passes through here and is dropped unless tracing is active; callers
        /// still build their message strings first.
        /// </summary>
        private void TW(string sText)
        {
            if (Siemens.Diagnostics.Trace.Active)
            {
                Siemens.Diagnostics.Trace.WriteLine(sText, "SSCDS");
            }
        }

        /// <summary>
        /// CommAddrInfo maps server DTO addresses to PridaLor types and stores all strings in
        /// lowercase.
        /// </summary>
        internal class CommAddrInfo
        {
            /// <summary>
            /// Kind of address the record came from. The value unknown remains when a DTO name is
            /// not recognized.
            /// </summary>
            public enum PridaLorTypes
            {
                presence,
                mediapresence,
                ocs,
                xmp,
                Email,
                Email2,
                Business,
                Business2,
                Home,
                Mobile,
                BusinessFax,
                Video,
                Sip,
                unknown
            }

            /// <summary>
            /// Starting values. A DTO constructor with an unrecognized name leaves the type unknown
            /// and Usage and Descr empty.
            /// </summary>
            private PridaLorTypes m_ePridaLorType = PridaLorTypes.unknown;
            private string m_sDescr = "";
            private string m_sFormat = "";
            private string m_sInternationalValue = "";
            private string m_sUserValue = "";
            private string m_sUsage = "";

            /// <summary>
            /// Builds a record from values already at hand. The string arguments must not be null,
            /// because the setters lowercase them. Descr comes from the predefined description for
            /// the usage and is not lowercased.
            /// </summary>
            public CommAddrInfo(PridaLorTypes ePridaLorType,
                                string sFormat,
                                string sInternationalValue,
                                string sUserValue,
                                CommAddr.PredefinedUsages eUsage)
            {
                m_ePridaLorType = ePridaLorType;
                Format = sFormat;
                InternationalValue = sInternationalValue;
                UserValue = sUserValue;
                Usage = eUsage.ToString();
                m_sDescr = CommAddr.GetPredefinedDescription(eUsage);
            }

            /// <summary>
            /// Same with free usage and description texts; the description is kept exactly as
            /// given.
            /// </summary>
            public CommAddrInfo(PridaLorTypes ePridaLorType,
                                string sFormat,
                                string sInternationalValue,
                                string sUserValue,
                                string sUsage,
                                string sDescr)
            {
                m_ePridaLorType = ePridaLorType;
                Format = sFormat;
                InternationalValue = sInternationalValue;
                UserValue = sUserValue;
                Usage = sUsage;
                m_sDescr = sDescr;
            }

            /// <summary>
            /// E-mail DTO. The names Email and email, and the Email2 variants, pick the usage; any
            /// other name is reported and leaves the usage empty. The international value falls
            /// back to the raw value when there is no normalized value.
            /// </summary>
            public CommAddrInfo(EmailDTO dtoEmail)
            {
                Format = "mailto";

                switch (dtoEmail.name)
                {
                    case "Email":
                    case "email":
                        m_ePridaLorType = PridaLorTypes.Email;
                        Usage = CommAddr.PredefinedUsages.email.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.email);
                        break;

                    case "Email2":
                    case "email2":
                        m_ePridaLorType = PridaLorTypes.Email2;
                        Usage = CommAddr.PredefinedUsages.email2.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.email2);
                        break;

                    // Reported, not thrown, so the record is still built with type unknown.
                    default:
                        Failure.DoDevelopmentRequest("Unknown usage for email = " + dtoEmail.name);
                        break;
                }

                UserValue = GetString(dtoEmail.value);

                if (string.IsNullOrEmpty(dtoEmail.normalizedValue))
                {
                    InternationalValue = GetString(dtoEmail.value);
                }
                else
                {
                    InternationalValue = GetString(dtoEmail.normalizedValue);
                }
            }

            /// <summary>
            /// Phone DTO. The business, business2, home, mobile and video names, capitalized or
            /// not, map to usages. The international value is the normalized value reduced with
            /// E164AdressTranslator and the flag true. An empty normalized value is reduced as an
            /// empty string; the raw value is not used in its place.
            /// </summary>
            public CommAddrInfo(PhoneDTO dtoPhone)
            {
                Format = "tel";

                switch (dtoPhone.name)
                {
                    case "Business":
                    case "business":
                        m_ePridaLorType = PridaLorTypes.Business;
                        Usage = CommAddr.PredefinedUsages.business.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.business);
                        break;

                    case "Business2":
                    case "business2":
                        m_ePridaLorType = PridaLorTypes.Business2;
                        Usage = CommAddr.PredefinedUsages.business2.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.business2);
                        break;

                    case "Home":
                    case "home":
                        m_ePridaLorType = PridaLorTypes.Home;
                        Usage = CommAddr.PredefinedUsages.home.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.home);
                        break;

                    case "Mobile":
                    case "mobile":
                        m_ePridaLorType = PridaLorTypes.Mobile;
                        Usage = CommAddr.PredefinedUsages.mobile.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.mobile);
                        break;
                        
                    case "Video":
                    case "video":
                        m_ePridaLorType = PridaLorTypes.Video;
                        Usage = CommAddr.PredefinedUsages.video.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.video);
                        break;

                    default:
                        Failure.DoDevelopmentRequest("Unknown usage for phone = " + dtoPhone.name);
                        break;
                }

                UserValue = GetString(dtoPhone.value);
                InternationalValue = E164AdressTranslator.Reduce(GetString(dtoPhone.normalizedValue), true);
            }

            /// <summary>
            /// Fax DTO; only BusinessFax or businessfax is known. Without a normalized value, a raw
            /// value starting with + is reduced instead, and any other raw value leaves
            /// InternationalValue empty.
            /// </summary>
            public CommAddrInfo(FaxDTO dtoFax)
            {
                Format = "tel";

                switch (dtoFax.name)
                {
                    case "BusinessFax":
                    case "businessfax":
                        m_ePridaLorType = PridaLorTypes.BusinessFax;
                        Usage = CommAddr.PredefinedUsages.businessfax.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.businessfax);
                        break;

                    default:
                        Failure.DoDevelopmentRequest("Unknown usage for fax = " + dtoFax.name);
                        break;
                }

                UserValue = GetString(dtoFax.value);

                if(string.IsNullOrEmpty(dtoFax.normalizedValue))
                {
                    if(!string.IsNullOrEmpty(UserValue) && UserValue.StartsWith("+"))
                    {
                        InternationalValue = E164AdressTranslator.Reduce(UserValue, true);
                    }
                }
                else
                {
                    InternationalValue = E164AdressTranslator.Reduce(GetString(dtoFax.normalizedValue), true);
                }
            }

            /// <summary>
            /// SIP DTO with the name Sip or sip. The international value falls back to the raw
            /// value, as for e-mail.
            /// </summary>
            public CommAddrInfo(SipDTO dtoSip)
            {
                Format = "sip";

                switch (dtoSip.name)
                {
                    case "Sip":
                    case "sip":
                        m_ePridaLorType = PridaLorTypes.Sip;
                        Usage = CommAddr.PredefinedUsages.sip.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.sip);
                        break;

                    default:
                        Failure.DoDevelopmentRequest("Unknown usage for sip = " + dtoSip.name);
                        break;
                }

                UserValue = GetString(dtoSip.value);
                if(string.IsNullOrEmpty(dtoSip.normalizedValue))
                {
                    InternationalValue = GetString(dtoSip.value);
                }
                else
                {
                    InternationalValue = GetString(dtoSip.normalizedValue);
                }
            }

            public PridaLorTypes PridaLorType
            {
                get { return m_ePridaLorType; }
            }

            /// <summary>
            /// These setters lowercase on assignment, so readers always see lowercase Format,
            /// InternationalValue, UserValue and Usage. A null assignment would throw, which
            /// GetString prevents for DTO input.
            /// </summary>
            public string Format
            {
                get
                {
                    return m_sFormat;
                }
                private set
                {
                    m_sFormat = value.ToLowerInvariant();
                }
            }

            public string InternationalValue
            {
                get
                {
                    return m_sInternationalValue;
                }
                private set
                {
                    m_sInternationalValue = value.ToLowerInvariant();
                }
            }

            public string UserValue
            {
                get
                {
                    return m_sUserValue;
                }
                private set
                {
                    m_sUserValue = value.ToLowerInvariant();
                }
            }

            public string Usage
            {
                get
                {
                    return m_sUsage;
                }
                private set
                {
                    m_sUsage = value.ToLowerInvariant();
                }
            }

            public string Descr
            {
                get { return m_sDescr; }
            }

            /// <summary>
            /// Turns null DTO fields into empty strings before they reach the lowercasing setters.
            /// </summary>
            private string GetString(string sIn)
            {
                if (sIn == null)
                {
                    return "";
                }
                else
                {
                    return sIn;
                }
            }
        }
    }
}

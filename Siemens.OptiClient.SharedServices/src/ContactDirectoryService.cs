/*
 * Supplies contacts from a server-side contact management service to the client's directory search
 * framework, and keeps local caches of server contacts. The provider's Connected event starts a
 * background thread that connects the contact and contact-configuration managers, retrying with
 * randomized, growing delays. Once connected, it registers the global directory connectors, checks
 * the license and fills an email-to-contact map. Searches and lookups turn each server DTO into a
 * Contact through SetContactDtoToContact followed by SynchronizeCommAddrs, which uses the nested
 * CommAddrInfo class and GetPridaLorType to pair server addresses with the contact's communication
 * addresses by type. An hourly timer and presence events from the event broker refresh the email
 * map, while a SymUserId-keyed dictionary caches contacts found by user id.
 */
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Config;
using Siemens.Symphonia.Services;
using System;
using Siemens.OptiClient.Base.Contacts;
using ComponentInfo = Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.DirectoryService;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Drawing;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Runtime;
using Registry = Siemens.OptiClient.Runtime.Registry;
using Siemens.Communication;
using Siemens.Diagnostics;
using Siemens.OptiClient;
using Siemens.OptiClient.EventBroker;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services.ContactConfigurationWebService;
using Siemens.Symphonia.Services.ContactWebService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;

namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// A client side directory serice to retrieve the contacts
    /// by using the server side 'ContactManagement'-service.
    /// </summary>
    public class ContactDirectoryService : DirectoryService.DirectoryService
    {
        /// <summary>
        /// Max. number of returned contacts
        /// </summary>
        private const int c_iMaxResults = Int32.MaxValue;


        #region Lng messages
        /// <summary>
        /// The localized texts are static fields, so each lookup runs once when the type is
        /// initialized and the resulting text is shared by every instance.
        /// </summary>
        private static readonly string l_sErrorServiceNoConnection =
            Lng.GetString("ContactDirectoryService", "errorNoConnection.Text", "The connection to the server is down.");

        private static string l_sSystemUsers = Lng.GetString("ContactDirectoryService", "labelSystemUsers.Text", "Systembenutzer");
        private static string l_sMoreEntryes = Lng.GetString("ContactDirectoryService", "SearchWarning.Text", "There are more entries than the displayed.#If you didn't found the contact; please improve your search filter.");

        // infoitem texts
        private static readonly string l_sDisconnectText = Lng.GetString("ContactDirectoryService", "DisconnectText.Text", "ContactDirectoryService is not connected");
        /// <summary>
        /// The disconnect and solution texts are shown on the service's info item while a reconnect
        /// attempt waits. The solution text is reused when the manager later reports a lost
        /// connection.
        /// </summary>
        private static readonly string l_sDisconnectSolutionText = Lng.GetString("ContactDirectoryService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string l_sConnectionProblemText = Lng.GetString("ContactDirectoryService", "ConnectionProblemText.Text", "ContactDirectoryService service has lost the connection to the PridaLor server.");
        /// <summary>
        /// Used only in a trace line when the server returns more than one contact for a single
        /// user id.
        /// </summary>
        private static string l_sNotUnique =  Lng.GetString("ContactDirectoryService", "SearchWarningExtID.Text",
            "The External ID is not unique.#Call administrator to check the user database of the server.");
        #endregion


        #region Service/configuration management settings
        /// <summary>
        /// The underscore constants and the c_s constants are compared with decorator property
        /// keys, DTO names and CommAddr formats. The format constants are lower case because
        /// CommAddrInfo stores Format in lower case and GetPridaLorType compares with exact string
        /// matching.
        /// </summary>
        private const string _IMADDRESS = "ImAddress";
        private const string _NOTICE = "Notice";
        private const string _APPSPECIFICPRESENCEINFO = "AppSpecificPresenceInfo";
        private const string _sFax = "BusinessFax";
        /// <summary>
        /// These are phone and email names as the server sends them. CommAddrInfo's DTO
        /// constructors and the description stage of GetPridaLorType accept them, and the
        /// constructors also accept their lower-case spellings.
        /// </summary>
        private const string c_sPhoneBusiness = "Business";
        private const string c_sPhoneBusiness2 = "Business2";
        private const string c_sPhoneHome = "Home";
        private const string c_sPhoneMobile = "Mobile";
        private const string c_sEmail1 = "Email";
        private const string c_sEmail2 = "Email2";
        private const string c_sSip = "Sip";
        private const string c_sFax = "BusinessFax";
        private const string c_sImAddress = "ImAddress";
        private const string c_sNotice = "Notice";
        private const string c_sAppSpecificInfo = "AppSpecificPresenceInfo";
        private const string c_sPicture = "Picture";
        /// <summary>
        /// These are the custom field keys under which SetContactDtoToContact stores the source id
        /// pair of a server contact.
        /// </summary>
        private const string c_sContactId = "ContactId";
        private const string c_sConnector = "ContactDc";
        /// <summary>
        /// These are the format strings of CommAddr entries. The presence, media presence, xmp and
        /// ocs formats equal the lower-cased names of the matching PridaLorTypes members, so an
        /// address built with PridaLorTypes.xmp.ToString() maps back to xmp in GetPridaLorType.
        /// </summary>
        private const string c_sFormatTel = "tel";
        private const string c_sFormatMailTo = "mailto";
        private const string c_sFormatXmp = "xmp";
        private const string c_sFormatOcs = "ocs";
        private const string c_sFormatUserPresence = "presence";
        private const string c_sFormatMediaPresence = "mediapresence";
        /// <summary>
        /// Presence and media presence share one usage string, so these two addresses are told
        /// apart by format and description, not by usage.
        /// </summary>
        private const string c_sUsageUserPresence = "pridalor";
        private const string c_sUsageMediaPresence = "pridalor";
        private const string c_sDescrUserPresence = "PridaLor-UserPresence";
        private const string c_sDescrMediaPresence = "PridaLor-MediaPresence";
        #endregion

        /// <summary>
        /// Drives the periodic refresh of the email contact map. It is created and started in the
        /// constructor, independent of the connection state. The presence handler stops and
        /// restarts it around an early refresh.
        /// </summary>
        private System.Timers.Timer m_timerSyncContactList;

        /// <summary>
        /// Holds the connection to the contact service. It is replaced on every connect attempt in
        /// StartServiceTask, and every search and lookup method calls into it.
        /// </summary>
        private Symphonia.Services.ContactService.ContactManagement m_managementContact;
        /// <summary>
        /// Holds the configuration service, which is started only after the contact manager has
        /// connected. It supplies the global connectors registered as directories and the private
        /// connector ids used to fill the email map.
        /// </summary>
        private Symphonia.Services.ContactService.ContactConfigurationManagement m_managementContactConfiguration;
        /// <summary>
        /// Runs StartServiceTask on a background thread at below-normal priority. Start starts it
        /// and Stop stops it.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread;
        /// <summary>
        /// The provider supplies the connection parameters, the KeepConnected flag and the info
        /// item list. Its Connected and Disconnected events drive Start and Stop.
        /// </summary>
        private SharedServicesProvider m_provider;
        /// <summary>
        /// Used to subscribe to presence status updates for the own user once the connection is up.
        /// </summary>
        private EventBrokerService m_eventBrokerService;
        private const int PRIVATE_MAXRESULTS = Int32.MaxValue;

        /// <summary>
        /// Caches contacts by SymUserId and is filled by SearchSymUserContacts. The ContactManager
        /// Added handler only replaces entries that are already present, and the Removed handler
        /// drops them.
        /// </summary>
        private Dictionary<string, Contact> m_listSymUserContacts = new Dictionary<string, Contact>();
        /// <summary>
        /// Maps each email value to the server contact that carries it, limited to contacts with a
        /// sym identity. Every read and every rebuild takes a lock on this dictionary, and
        /// FillEmailContactsList rebuilds it from scratch.
        /// </summary>
        private Dictionary<string, Symphonia.Services.ContactWebService.BasicContactDTO> m_listEmailContacts = new Dictionary<string, Symphonia.Services.ContactWebService.BasicContactDTO>();

        /// <summary>
        /// The status entry published through the provider. Start adds it, Stop removes it, and the
        /// connect loop and the connection handler switch it between RUNNING, STOPPED and FAILED.
        /// </summary>
        private ComponentInfo.InfoItem m_infoitemService = new ComponentInfo.InfoItem("CNTLS.Service", ComponentInfo.ComponentStates.RUNNING, "", "");

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="eventBrokerService"></param>
        public ContactDirectoryService(SharedServicesProvider provider, EventBrokerService eventBrokerService)
            : base(provider, "SharedServices.ContactDirectoryService", "SharedServices.ContactDirectoryService", false)
        {
            // The constructor wires the service but does not connect; StartServiceTask runs only
            // after the provider raises Connected. The search timeout is read from the registry,
            // with the inherited value as the default. If any step throws, the exception is
            // reported and the info item is set to FAILED, and the constructor itself still
            // completes.
            TWE("ContactDirectoryService._ctor", null);
            try
            {
                m_provider = provider;
                m_eventBrokerService = eventBrokerService;
                ThreadAbortTimeout = Registry.ReadInt32("ContactDirectorySearchTimeout", ThreadAbortTimeout);
                if (m_provider != null)
                {
                    m_provider.Connected += Provider_Connected;
                    m_provider.Disconnected += Provider_Disconnected;
                }
                // The delegate thread only wraps StartServiceTask here. Nothing runs until Start
                // calls m_StartDelegateThread.Start.
                m_StartDelegateThread = new StartDelegateThread("ContactDirectoryServiceStartDelegateThread", ThreadPriority.BelowNormal, 6000, new MethodDelegate(StartServiceTask), null);

                m_timerSyncContactList = new System.Timers.Timer();
                // Timer intervals are in milliseconds, so 3600000 gives one refresh per hour. The
                // timer runs from construction on, whether or not a connection exists.
                m_timerSyncContactList.Interval = 3600000;
                m_timerSyncContactList.Elapsed += TimerSyncContactList_Elapsed;
                m_timerSyncContactList.Start();
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
                m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.FAILED, "ContactService: Error creating the service: " + ex.Message);
            }
            TWL("ContactDirectoryService._ctor", null);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="bCalledFromCode">dispose resources?</param>
        protected override void Dispose(bool bCalledFromCode)
        {
            base.Dispose(bCalledFromCode);
        }

        /// <summary>
        /// Publishes the info item as RUNNING and launches the connect thread. The state can drop
        /// to STOPPED or FAILED once StartServiceTask tries the server.
        /// </summary>
        private void Start()
        {
            TWE("Start", null);
            m_provider.AddInfoItem(m_infoitemService);
            m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.RUNNING, "");
            m_StartDelegateThread.Start();
            TWL("Start", null);
        }


        /// <summary>
        /// Marks the service as disconnected and FAILED with the no-connection text, and stops the
        /// connect thread. It also detaches the ContactManager handlers, so the SymUserId cache
        /// stops following local contact changes until the next Start.
        /// </summary>
        private void Stop()
        {
            TWE("Stopp", null);
            m_provider.RemoveInfoItem(m_infoitemService);
            IsConnected = false;
            m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.FAILED, l_sErrorServiceNoConnection);
            m_StartDelegateThread.Stop();
            UnregisterContactManagerEvents();

            TWL("Stopp", null);
        }

        /// <summary>
        /// EventHandler for the 'Disconnected'- event
        /// </summary>
        /// <param name="sender">The object, that fired this event</param>
        /// <param name="e">Contains the event data</param>
        private void Provider_Disconnected(object sender, EventArgs e)
        {
            IsConnected = false;
            Stop();
        }

        /// <summary>
        /// EventHandler for the 'Connected'- event
        /// </summary>
        /// <param name="sender">The object, that fired this event</param>
        /// <param name="e">Contains the event data</param>
        private void Provider_Connected(object sender, EventArgs e)
        {
            // Each Connected event runs Start, which starts the connect thread again.
            // StartServiceTask cleans up any contact manager left from an earlier connection
            // before it creates a new one.
            Start();
        }

        /// <summary>
        /// This task starts the service.
        /// </summary>
        private void StartServiceTask()
        {
            // Runs on the delegate thread. It retries the two server connections until both
            // succeed or the provider no longer keeps the connection. It then sets up in a fixed
            // order: watch the manager's connection state, register directories, hook
            // ContactManager events, read the license, reset and set IsConnected, fill the email
            // map and subscribe to presence events. Any exception marks the info item FAILED, and
            // memory usage is logged in every case.
            TWE("StartServiceTask", null);

            try
            {
                if (m_provider != null)
                {
                    ServiceResultArgs args = null;

                    // Backoff state: each failed attempt waits a random part of delayFactor * 3000
                    // ms. delayFactor grows by one per failure, and the wait is capped at
                    // DELAYTIMEMAX.
                    int delayFactor = 1;
                    int delayTime = 3000;
                    const int DELAYTIMEMAX = 60000;
                    Random r = new Random();

                    do
                    {
                        // close old socket, if service was not disconnected
                        if (m_managementContact != null)
                        {
                            // The old manager's handler is detached before CleanUp, so that
                            // manager's ConnectedChanged events can no longer change the info item
                            // once the new manager replaces it.
                            m_managementContact.ConnectedChanged -= ContactServiceManagement_ConnectedChanged;
                            m_managementContact.CleanUp();
                            m_managementContact = null;
                        }

                        // create new service object
                        m_managementContact = new Symphonia.Services.ContactService.ContactManagement();
                        // Server, credentials and transport options are read from the provider's
                        // parameters on every attempt, so changed parameters take effect on the
                        // next retry.
                        args = m_managementContact.Start(m_provider.Parameters.Connection.Server,
                                                         m_provider.Parameters.Connection.Port,
                                                         m_provider.Parameters.Connection.Userid,
                                                         m_provider.Parameters.Connection.PasswordDecrypt,
                                                         m_provider.Parameters.Connection.UseHttps,
                                                         m_provider.Parameters.Connection.UseStandardProxy,
                                                         m_provider.Parameters.Connection.SingleSignOn);

                        // ContactManagementService was started successfully --> start ContactConfigurationManagement
                        if (args.Successful)
                        {
                            m_managementContactConfiguration = null;
                            m_managementContactConfiguration = new Symphonia.Services.ContactService.ContactConfigurationManagement();
                            // args is overwritten by the configuration result, so the retry branch
                            // and the loop condition see success only when both services have
                            // started.
                            args = m_managementContactConfiguration.Start(
                                m_provider.Parameters.Connection.Server,
                                m_provider.Parameters.Connection.Port,
                                m_provider.Parameters.Connection.Userid,
                                m_provider.Parameters.Connection.PasswordDecrypt,
                                m_provider.Parameters.Connection.UseHttps,
                                m_provider.Parameters.Connection.UseStandardProxy,
                                m_provider.Parameters.Connection.SingleSignOn);
                        }

                        // starting was not successful, start again after delay time
                        if (!args.Successful)
                        {
                            if (!m_provider.KeepConnected)
                            {
                                // new connection setup was initiated
                                break;
                            }

                            // Worked example: on the third failure, delayFactor 3 and NextDouble
                            // 0.5 give 3 * 3000 * 0.5 = 4500 ms. NextDouble is below 1, so the
                            // 60000 ms cap can only apply from the 21st failure on, where 21 *
                            // 3000 = 63000 exceeds it.
                            int delayWaitTime = (int)(delayFactor++ * delayTime * r.NextDouble());
                            if (delayWaitTime > DELAYTIMEMAX)
                            {
                                delayWaitTime = DELAYTIMEMAX;
                            }

                            m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.STOPPED, l_sDisconnectText, l_sDisconnectSolutionText);
                            TW("delayTime for reconnect = " + delayWaitTime.ToString());
                            // WaitingForReconnect receives a count of 10 ms wait steps, not
                            // milliseconds: the 4500 ms example becomes 450.
                            int delayRestTime = delayWaitTime / 10; // 10 because the loop time for waiting is 10ms
                            m_managementContact.WaitingForReconnect(delayRestTime);
                        }
                    } while (m_provider.KeepConnected && !args.Successful);
                    // server connection was successfull, register to search result events

                    if (m_managementContact != null && m_managementContactConfiguration != null && args.Successful)
                    {
                        // The connection handler is attached only after success. From then on
                        // ConnectedChanged keeps the info item in step with the manager's
                        // connection state. Leaving the loop through the KeepConnected break skips
                        // all of this setup.
                        m_managementContact.ConnectedChanged += ContactServiceManagement_ConnectedChanged;

                        m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.RUNNING);

                        GetAvailableConnectors();
                        RegisterContactManagerEvents();

                        // look and see if it a contactlist or contactmanagement
                        ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
                        // IsLicensed is assigned only when a license object is returned. A missing
                        // license service or license leaves the previous value unchanged and only
                        // writes a trace line.
                        if (licenseService == null)
                        {
                            if (Trace.Active)
                            {
                                TW("ContactDirectoryService.StartServiceTask.RequestLicencse (L) - could't find license service");
                            }
                        }
                        else
                        {
                            License _license = licenseService.RequestLicense("Siemens.OptiClient.ContactListManagement");
                            if (_license == null)
                            {
                                if (Trace.Active)
                                {
                                    TW("ContactDirectoryService.StartServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.SharedServices.ContactDirectoryService) == null");
                                }
                            }
                            else
                            {
                                IsLicensed = _license.State == LicenseState.Valid;
                            }
                        } // if

                        Reset();
                        IsConnected = true;

                        // The email map is filled before the presence subscription, because the
                        // presence handler treats any user missing from the map as a reason to
                        // resync.
                        FillEmailContactsList();
                        EventHandler<EventBrokerEventArgs> eventPresenceStatusUpdateEvent;
                        eventPresenceStatusUpdateEvent = EventBroker_PresenceStatusUpdateEvent;
                        // The subscription uses the own user's SymUserId, and the handler ignores
                        // events whose userId is the own user.
                        m_eventBrokerService.Subscribe("V2PresenceStatusUpdateEvent", m_provider.Parameters.Connection.SymUserId, eventPresenceStatusUpdateEvent);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
                m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.FAILED, "ContactDirectoryService: couldn't start 'ContactManagement' service");
            }
            SystemInfo3.LogMemoryUsage("ContactDirectoryService started");
            TWL("StartServiceTask", null);
        }

        /// <summary>
        /// Mirrors the manager's connection state onto the info item: RUNNING when connected,
        /// otherwise STOPPED with the connection-problem and reconnect texts.
        /// </summary>
        private void ContactServiceManagement_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_managementContact.Connected)
            {
                m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.RUNNING);
                return;
            }
            m_infoitemService.ChangeTo(ComponentInfo.ComponentStates.STOPPED, l_sConnectionProblemText, l_sDisconnectSolutionText);
        }

        /// <summary>
        /// Keeps m_listSymUserContacts in step with the local ContactManager. It is paired with
        /// UnregisterContactManagerEvents, which Stop calls.
        /// </summary>
        private void RegisterContactManagerEvents()
        {
            ContactManager.Contacts.Added += Contacts_Added;
            ContactManager.Contacts.Removed += Contacts_Removed;
        }

        /// <summary>
        /// Registers one directory per global connector returned by the configuration service, with
        /// the connector id as key and its name as label. Ids that already have a directory are
        /// skipped, so repeated connects add each connector only once. A null list only writes a
        /// trace line.
        /// </summary>
        private void GetAvailableConnectors()
        {
            Siemens.Symphonia.Services.ContactConfigurationWebService.DirectoryConnectorDTO[] connectorList = null;
            DirectoryConnectorDTO[] connectorListGlobal = m_managementContactConfiguration.GetGlobalContactSystemDefault();
            connectorList = connectorListGlobal;
            if (connectorList != null)
            {
                foreach (DirectoryConnectorDTO connector in connectorList)
                {
                    TW("SearchContacts GlobalDirectoryConnector Found: [" + connector.id + "]");
                    if (GetDirectory(connector.id) == null)
                    {
                        AddDirectory(connector.id, connector.name);
                    }
                }
            }
            else
            {
                TW("SearchContacts Error: There is no GlobalDirectoryConnector available.");
            }
        }

        private void UnregisterContactManagerEvents()
        {
            ContactManager.Contacts.Added -= Contacts_Added;
            ContactManager.Contacts.Removed -= Contacts_Removed;
        }

        /// <summary>
        /// Only refreshes an existing cache entry with the newly added contact object. A contact
        /// whose SymUserId is not cached yet is left for SearchSymUserContacts to pick up.
        /// </summary>
        private void Contacts_Added(object sender, ContactEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Contact.CustomFields["SymUserId"]) &&
                e.Contact.CustomFields.ContainsKey("SymUserId") &&
                m_listSymUserContacts.ContainsKey(e.Contact.CustomFields["SymUserId"]))
            {
                m_listSymUserContacts[e.Contact.CustomFields["SymUserId"]] = e.Contact;
            }
        }

        /// <summary>
        /// Drops the cache entry for the removed contact's SymUserId. The next lookup for that user
        /// then falls back to the ContactManager and then to the server.
        /// </summary>
        private void Contacts_Removed(object sender, ContactEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Contact.CustomFields["SymUserId"]) &&
                e.Contact.CustomFields.ContainsKey("SymUserId") &&
                m_listSymUserContacts.ContainsKey(e.Contact.CustomFields["SymUserId"]))
            {
                m_listSymUserContacts.Remove(e.Contact.CustomFields["SymUserId"]);
            }
        }

        /// <summary>
        /// Get Contact per SymUserId
        /// </summary>
        /// <param name="sUserId"></param>
        /// <returns>Contact</returns>
        internal Contact GetContactByUserId(string sUserId)
        {
            // Returns the first contact from SearchSymUserContacts, which tries the SymUserId
            // cache, then the local ContactManager, then the server. Null means that nothing was
            // found or that an exception was reported.
            TWE("GetContactByUserId", "UserId = '" + sUserId + "'");
            try
            {
                object[] contact = SearchSymUserContacts(sUserId).ToArray();

                if (contact.Length > 0)
                {
                    TWL("GetContactByUserId", contact[0]);
                    return contact[0] as Contact;
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("GetContactByUserId", "UserId = '" + sUserId + "'");
            return null;
        }


        /// <summary>
        /// Check state
        /// </summary>
        protected virtual bool IsOnline
        {
            // True only when a contact manager exists and reports itself connected. It is false
            // before the first connect attempt creates the manager.
            get { return (m_managementContact != null && m_managementContact.Connected); }
        }


        /// <summary>
        /// Search contacts.
        /// </summary>
        /// <param name="contactFilter">The search filter</param>
        /// <returns>The found contacts</returns>
        public override Contact[] Search(Contact contactFilter)
        {
            // Uses only FirstName and Name of the filter and always queries the
            // svc-globalcontactlist connector. It asks the server for 51 hits, so a 51st result
            // shows that more than 50 exist and sets IsSizeLimitExceeded; all returned hits are
            // still converted. Each hit gets its fields from SetContactDtoToContact, without
            // external id but with image, and its addresses from SynchronizeCommAddrs.
            TWE("Search", null);
            List<Contact> contacts = new List<Contact>();

            try
            {
                if (m_managementContact != null && contactFilter != null)
                {
                    string sFirstName = contactFilter.FirstName;
                    string sLastName = contactFilter.Name;
                    string sMiddleName = "";
                    BasicContactDTO[] contactList = null;

                    contactList = m_managementContact.FindContactByName(sFirstName, sMiddleName, sLastName, 51, new[] { "svc-globalcontactlist" }, false);

                    if (contactList != null)
                    {
                        // max. search hit achieved?
                        if (contactList.Length > 50)
                        {
                            IsSizeLimitExceeded = true;
                        }

                        foreach (BasicContactDTO basiccontactDTO in contactList)
                        {
                            Contact contact = new Contact();
                            SetContactDtoToContact(contact, basiccontactDTO, false, true);
                            SynchronizeCommAddrs(contact, basiccontactDTO, false);
                            contacts.Add(contact);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("Search", null);
            return contacts.ToArray();
        }

        /// <summary>
        /// Copies the DTO's names, postal address, notice and picture onto the contact, turning
        /// null name and address strings into empty ones. The sym identity goes to both
        /// ExternalData and the SymUserId custom field. ExternalSource and ExternalId are set only
        /// when bWithExternalId is true, and the image is replaced only when bWithImage is true.
        /// dtoContact must not be null.
        /// </summary>
        internal void SetContactDtoToContact(Contact contact, BasicContactDTO dtoContact, bool bWithExternalId, bool bWithImage)
        {
            string directoryId = "";
            string contactid = "";
            string sSymIdentity = "";
            string firstName = "";
            string lastName = "";
            string street = "";
            string city = "";
            string companyName = "";
            string department = "";
            string roomNumber = "";
            string homePage = "";
            string zipcode = "";
            string countryCode = "";
            string notice = "";
            string state = "";
            byte[] picture = null;

            firstName = GetString(dtoContact.givenName);
            lastName = GetString(dtoContact.lastName);
            sSymIdentity = GetString(dtoContact.symIdentityOfContact);

            if (dtoContact.id != null)
            {
                directoryId = GetString(dtoContact.id.directoryConnector);
                contactid = GetString(dtoContact.id.contactId);
            }
            if (dtoContact.sourceId != null)
            {
                // The source id pair is stored as custom fields, apart from id, which feeds
                // ExternalSource and ExternalId.
                contact.CustomFields.Set(c_sContactId, dtoContact.sourceId.contactId);
                contact.CustomFields.Set(c_sConnector, dtoContact.sourceId.directoryConnector);
            }
            if (dtoContact.postalAddress != null)
            {
                street = GetString(dtoContact.postalAddress.street);
                city = GetString(dtoContact.postalAddress.city);
                companyName = GetString(dtoContact.postalAddress.companyName);
                department = GetString(dtoContact.postalAddress.department);
                roomNumber = GetString(dtoContact.postalAddress.room);
                homePage = GetString(dtoContact.postalAddress.homeURL);
                zipcode = GetString(dtoContact.postalAddress.postalCode);
                countryCode = GetString(dtoContact.postalAddress.countryCode);
                state = GetString(dtoContact.postalAddress.stateOrProvince);
            }
            // Only the Picture and Notice keys are read here. A Picture value that is not a byte
            // array becomes null through the as cast.
            if ( dtoContact.decoratorSpecificProperties != null )
            {
                foreach (Symphonia.Services.ContactWebService.Property prop in dtoContact.decoratorSpecificProperties)
                {
                    if (prop != null)
                    {
                        switch (prop.key)
                        {
                            case "Picture":
                                picture = prop.value as byte[];
                                break;
                            case "Notice":
                                notice = GetString(prop.value as string);
                                break;
                        }
                    }
                }
            }

            if (bWithExternalId)
            {
                contact.ExternalSource = directoryId;
                contact.ExternalId = contactid;
            }

            contact.ExternalData = sSymIdentity;
            contact.CustomFields.Set("SymUserId", sSymIdentity);
            contact.FirstName = firstName;
            contact.LastName = lastName;
            contact.Address = street;
            contact.City = city;
            contact.Company = companyName;
            contact.Department = department;
            contact.RoomNumber = roomNumber;
            contact.HomePage = homePage;
            contact.ZipCode = zipcode;
            contact.Country = countryCode;
            contact.State = state;
            contact.Notice = notice;

            // A failed conversion leaves the contact without an image, and the rest of the contact
            // is still filled.
            if (bWithImage)
            {
                try
                {
                    contact.Image = ImageUtilities.ByteArrayToBitmap(picture);
                }
                catch (Exception ex)
                {
                    TW("Problem converting Byte to Bitmap: " + ex.Message);
                    contact.Image = null;
                }
            }
        }

        /// <summary>
        /// Aligns the contact's communication addresses with those derived from the DTO, pairing
        /// them by PridaLorTypes value. A matching existing address receives the server's values,
        /// usage and description. A server type with no match becomes a new CommAddr on the
        /// contact. When the contact already belongs to the ContactManager, matched addresses are
        /// also updated there. Addresses still in contactCommAddrList at the end are removed
        /// through the ContactManager. A null contact or DTO returns without changes.
        /// </summary>
        internal void SynchronizeCommAddrs(Contact contact, BasicContactDTO dtoContact, bool bContactIsAlreadyAddedToTheContactManager)
        {
            if (contact == null || dtoContact == null)
            {
                return;
            }
            TWE("SynchronizeCommAddrs", "Contact = " + contact.Text + " - DisplayName = '" + dtoContact.displayName + "'");
            
            // Holds one entry per PridaLorType. A second server address of the same type is
            // reported and dropped, so the first one wins.
            Dictionary<CommAddrInfo.PridaLorTypes, CommAddrInfo> commAddrInfoList = new Dictionary<CommAddrInfo.PridaLorTypes, CommAddrInfo>();
            // The list starts with every existing address of a known type. An entry leaves it only
            // when it is matched while bContactIsAlreadyAddedToTheContactManager is true.
            List<CommAddr> contactCommAddrList = new List<CommAddr>(contact.CommAddrs.Length);
            CommAddrInfo[] commAddrInfoListFromDtoContact = GetCommAddrInfoFromContactDto(dtoContact);

            foreach (CommAddrInfo ci in commAddrInfoListFromDtoContact)
            {
                if (commAddrInfoList.ContainsKey(ci.PridaLorType))
                {
                    Failure.DoDevelopmentRequest("CommAddrInfo with the same PridaLorType exists");
                }
                else
                {
                    commAddrInfoList.Add(ci.PridaLorType, ci);
                }
            }


            foreach (CommAddr ca in contact.CommAddrs)
            {
                CommAddrInfo.PridaLorTypes eCommAddrPridaLorType = GetPridaLorType(ca.Format, ca.Usage, ca.Descr);
                if (eCommAddrPridaLorType != CommAddrInfo.PridaLorTypes.unknown)
                {
                    contactCommAddrList.Add(ca);
                }
            }


            // Example: the server yields Business and Email, and the contact holds a tel address
            // with usage business phone. Business matches that address and overwrites its values.
            // Email finds no mailto address, so a new address is built with the server's mailto
            // format and added.
            foreach (CommAddrInfo ci in commAddrInfoList.Values)
            {
                bool bFound = false;

                foreach (CommAddr ca in contact.CommAddrs)
                {
                    CommAddrInfo.PridaLorTypes eCommAddrPridaLorType = GetPridaLorType(ca.Format, ca.Usage, ca.Descr);
                    if (eCommAddrPridaLorType != CommAddrInfo.PridaLorTypes.unknown)      // ignore commAddrs that are unknown
                    {
                        if (eCommAddrPridaLorType == ci.PridaLorType)
                        {
                            bFound = true;
                            // SetCommAdrInfoToCommAddr writes the lower-case usage, for example
                            // telefonework. The first stage of GetPridaLorType recognises that
                            // usage on the next sync.
                            SetCommAdrInfoToCommAddr(ca, ci);
                            if (bContactIsAlreadyAddedToTheContactManager)
                            {
                                ContactManager.CommAddrs.Update(ca);
                                // Xmp addresses also mirror their value into the IMAddress custom
                                // field of the owning contact.
                                if (ca.Format == c_sFormatXmp)
                                {
                                    SetImAddressToCustomField(ca.Contact, ca);
                                }
                                contactCommAddrList.Remove(ca);
                            }
                        }
                    }
                    else
                    {
                        TW(ca.Format + " - " + ca.Usage + " does not match " + ci.Usage.ToString().ToLowerInvariant());
                    }
                }

                if (!bFound)
                {
                    CommAddr CACreate = new CommAddr("", ci.Format, "");
                    SetCommAdrInfoToCommAddr(CACreate, ci);
                    contact.AddCommAddr(CACreate);
                    if (CACreate.Format == c_sFormatXmp)
                    {
                        SetImAddressToCustomField(contact, CACreate);
                    }
                    contactCommAddrList.Remove(CACreate);
                }
            }

            if (contactCommAddrList.Count > 0)
            {
                foreach (CommAddr ca in contactCommAddrList)
                {
                    ContactManager.CommAddrs.Remove(ca);
                }
            }

            TWL("SynchronizeCommAddrs", null);
        }

        /// <summary>
        /// Callers pass an xmp address together with its contact. The removal branch acts only when
        /// the IMAddress field already exists, so an own-user contact without that field keeps its
        /// address. For other contacts the field is overwritten with the international value, which
        /// is lower case when it came from CommAddrInfo.
        /// </summary>
        private void SetImAddressToCustomField(Contact contact, CommAddr commAddr)
        {
            if (contact == null || commAddr == null)
            {
                return;
            }

            // if the contact is the own user, then remove imaddress from customfields and commaddr, because presence isn't used
            if (commAddr.Contact.CustomFields.ContainsKey("SymUserId") &&
                m_provider.Parameters.Connection.SymUserId.Equals(commAddr.Contact.CustomFields["SymUserId"]))
            {
                if (contact.CustomFields.ContainsKey("IMAddress"))
                {
                    contact.CustomFields.Remove("IMAddress");
                    contact.RemoveCommAddrInternal(commAddr);
                }
            }
            else
            {
            contact.CustomFields.Set("IMAddress", commAddr.InternationalValue);
        }
        }

        /// <summary>
        /// Maps an address to its PridaLor type in four stages. The format decides the family.
        /// Then the predefined usage name in lower case is tried, then common usage spellings, then
        /// the description. For example, format "tel" with usage "mobile phone" yields Mobile.
        /// Anything not matched returns unknown.
        /// </summary>
        internal static CommAddrInfo.PridaLorTypes GetPridaLorType(string sFormat, string sUsage, string sDescription)
        {
            switch (sFormat)
            {
                case c_sFormatMediaPresence:
                    return CommAddrInfo.PridaLorTypes.mediapresence;
                case c_sFormatUserPresence:
                    return CommAddrInfo.PridaLorTypes.presence;
                case c_sFormatXmp:
                    return CommAddrInfo.PridaLorTypes.xmp;
                case c_sFormatOcs:
                    return CommAddrInfo.PridaLorTypes.ocs;
                case c_sFormatMailTo:
                    // sUsage must not be null for the mailto and tel formats, because
                    // ToLowerInvariant is called on it. Usage emailwork2 stops at the second
                    // check. Usage Email1 lowers to email1 and is matched by the spelling stage.
                    if (sUsage == CommAddr.PredefinedUsages.EmailWork.ToString().ToLowerInvariant())
                    {
                        return CommAddrInfo.PridaLorTypes.Email;
                    }
                    if (sUsage == CommAddr.PredefinedUsages.EmailWork2.ToString().ToLowerInvariant())
                    {
                        return CommAddrInfo.PridaLorTypes.Email2;
                    }
                    switch (sUsage.ToLowerInvariant())
                    {
                        case "email":
                        case "email1":
                            return CommAddrInfo.PridaLorTypes.Email;
                        case "email2":
                            return CommAddrInfo.PridaLorTypes.Email2;
                        default:
                    // The description is compared case-sensitively, so Email and E-mail match but
                    // email does not. No match falls through to unknown.
                    switch (sDescription)
                    {
                        case c_sEmail1:
                        case "E-mail":
                            return CommAddrInfo.PridaLorTypes.Email;
                        case c_sEmail2:
                        case "E-mail2":
                            return CommAddrInfo.PridaLorTypes.Email2;
                    }
                            break;
                    }
                    break;
                case c_sFormatTel:
                    // Stage order decides the result. Usage telefonework is caught by the
                    // predefined check before any spelling is tried. Usage home phone reaches the
                    // spelling stage. Usage other with description Fax reaches the description
                    // stage and returns BusinessFax.
                    if (sUsage == CommAddr.PredefinedUsages.TelefoneWork.ToString().ToLowerInvariant())
                    {
                        return CommAddrInfo.PridaLorTypes.Business;
                    }
                    if (sUsage == CommAddr.PredefinedUsages.TelefoneWork2.ToString().ToLowerInvariant())
                    {
                        return CommAddrInfo.PridaLorTypes.Business2;
                    }
                    if (sUsage == CommAddr.PredefinedUsages.TelefoneHome.ToString().ToLowerInvariant())
                    {
                        return CommAddrInfo.PridaLorTypes.Home;
                    }
                    if (sUsage == CommAddr.PredefinedUsages.TelefoneMobil.ToString().ToLowerInvariant())
                    {
                        return CommAddrInfo.PridaLorTypes.Mobile;
                    }
                    if (sUsage == CommAddr.PredefinedUsages.FaxWork.ToString().ToLowerInvariant())
                    {
                        return CommAddrInfo.PridaLorTypes.BusinessFax;
                    }
                    switch (sUsage.ToLowerInvariant())
                    {
                        case "business":
                        case "business phone":
                            return CommAddrInfo.PridaLorTypes.Business;
                        case "business2":
                        case "business phone 2":
                            return CommAddrInfo.PridaLorTypes.Business2;
                        case "businessfax":
                            return CommAddrInfo.PridaLorTypes.BusinessFax;
                        case "home":
                        case "home phone":
                            return CommAddrInfo.PridaLorTypes.Home;
                        case "mobile":
                        case "mobile phone":
                            return CommAddrInfo.PridaLorTypes.Mobile;
                        default:
                            switch (sDescription)
                            {
                                case c_sPhoneBusiness:
                                case "Business Phone":
                                    return CommAddrInfo.PridaLorTypes.Business;
                                case c_sPhoneBusiness2:
                                case "Business Phone 2":
                                    return CommAddrInfo.PridaLorTypes.Business2;
                                case c_sFax:
                                case "Fax":
                                    return CommAddrInfo.PridaLorTypes.BusinessFax;
                                case c_sPhoneHome:
                                case "Home Phone":
                                    return CommAddrInfo.PridaLorTypes.Home;
                                case c_sPhoneMobile:
                                case "Mobile Phone":
                                    return CommAddrInfo.PridaLorTypes.Mobile;
                            }
                            break;
                    }
                    break;
            }
            // Formats outside the switch, such as sip, and unmatched tel or mailto entries end
            // here.
            return CommAddrInfo.PridaLorTypes.unknown;
        }

        /// <summary>
        /// Collects one CommAddrInfo per non-empty email, phone, fax and SIP entry, then adds IM
        /// and presence entries from the decorator properties, in that order. Because
        /// SynchronizeCommAddrs keeps the first entry of each type, an earlier email named Email
        /// wins over a later one with the same name. A null DTO gives an empty array.
        /// </summary>
        private static CommAddrInfo[] GetCommAddrInfoFromContactDto(BasicContactDTO dtoContact)
        {
            List<CommAddrInfo> arrayCommAddrObjectFields = new List<CommAddrInfo>();

            if (dtoContact == null)
            {
                return arrayCommAddrObjectFields.ToArray();
            }

            // EmailList processing --> fill all comfields with all received email addresses
            if (dtoContact.emailList != null)
            {
                foreach (EmailDTO email in dtoContact.emailList)
                {
                    // An entry counts when either its value or its normalized value is set.
                    if (!string.IsNullOrEmpty(email.value) || !string.IsNullOrEmpty(email.normalizedValue))
                    {
                        CommAddrInfo eaf = new CommAddrInfo(email);
                        arrayCommAddrObjectFields.Add(eaf);
                    }
                }
            }

            // PhoneList processing --> fill all comfields with all received phone numbers
            if (dtoContact.phoneList != null)
            {
                foreach (PhoneDTO emailDTO in dtoContact.phoneList)
                {
                    if (!string.IsNullOrEmpty(emailDTO.value) || !string.IsNullOrEmpty(emailDTO.normalizedValue))
                    {
                        CommAddrInfo caf = new CommAddrInfo(emailDTO); 
                        arrayCommAddrObjectFields.Add(caf);
                    }
                }
            }

            // FaxList processing --> fill all comfields with all received fax numbers
            if (dtoContact.faxList != null)
            {
                foreach (FaxDTO fax in dtoContact.faxList)
                {
                    if (!string.IsNullOrEmpty(fax.value) || !string.IsNullOrEmpty(fax.normalizedValue))
                    {
                        CommAddrInfo caf = new CommAddrInfo(fax); 
                        arrayCommAddrObjectFields.Add(caf);
                    }
                }
            }

            // SipList processing
            if (dtoContact.sipList != null)
            {
                foreach (SipDTO sip in dtoContact.sipList)
                {
                    if (!string.IsNullOrEmpty(sip.value) || !string.IsNullOrEmpty(sip.normalizedValue))
                    {
                        CommAddrInfo caf = new CommAddrInfo(sip);
                        arrayCommAddrObjectFields.Add(caf);
                    }
                }
            }

            // AppSpecificPresenceInfo must hold a boxed int, since the cast unboxes it; the value
            // 1 enables the presence entries. The IM address is lower-cased before its prefix is
            // checked.
            bool bSymUserEnabled = false;
            string sXmppImAddress = null;
            if (dtoContact.decoratorSpecificProperties != null)
            {
                foreach (Symphonia.Services.ContactWebService.Property prop in dtoContact.decoratorSpecificProperties)
                {
                    if (prop != null && !string.IsNullOrEmpty(prop.key) && prop.value != null)
                    {
                        switch (prop.key)
                        {
                            case _APPSPECIFICPRESENCEINFO:
                                if ((int)prop.value == 1)
                                {
                                    bSymUserEnabled = true;
                                }
                                break;
                            case _IMADDRESS:
                                sXmppImAddress = (prop.value as string).ToLowerInvariant();
                                break;
                            default:
                                // noting to do here
                                break;
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(sXmppImAddress))
            {
                // Example: sip:abc becomes an ocs entry with the value abc, while abc without that
                // prefix becomes an xmp entry unchanged. Because the address was lower-cased
                // first, SIP:abc is treated like sip:abc. Both kinds use the ImAddress usage.
                if (sXmppImAddress.StartsWith("sip:"))
                {
                    sXmppImAddress = sXmppImAddress.Substring(4);

                    CommAddrInfo cai = new CommAddrInfo(CommAddrInfo.PridaLorTypes.ocs, CommAddrInfo.PridaLorTypes.ocs.ToString(), sXmppImAddress, sXmppImAddress, CommAddr.PredefinedUsages.ImAddress);
                    arrayCommAddrObjectFields.Add(cai);
                }
                else
            {
                    CommAddrInfo cai = new CommAddrInfo(CommAddrInfo.PridaLorTypes.xmp, CommAddrInfo.PridaLorTypes.xmp.ToString(), sXmppImAddress, sXmppImAddress, CommAddr.PredefinedUsages.ImAddress);
                    arrayCommAddrObjectFields.Add(cai);
                }
            }

            // Presence entries need both the enabled flag and a sym identity. The identity serves
            // as both values, so the contact gets presence and mediapresence addresses that point
            // at the same user.
            if (bSymUserEnabled && !string.IsNullOrEmpty(dtoContact.symIdentityOfContact))
            {
                CommAddrInfo CaiPres = new CommAddrInfo(CommAddrInfo.PridaLorTypes.presence, CommAddrInfo.PridaLorTypes.presence.ToString(), dtoContact.symIdentityOfContact, dtoContact.symIdentityOfContact, c_sUsageUserPresence, c_sDescrUserPresence);
                arrayCommAddrObjectFields.Add(CaiPres);

                CommAddrInfo CaiMPres = new CommAddrInfo(CommAddrInfo.PridaLorTypes.mediapresence, CommAddrInfo.PridaLorTypes.mediapresence.ToString(), dtoContact.symIdentityOfContact, dtoContact.symIdentityOfContact, c_sUsageMediaPresence, c_sDescrMediaPresence);
                arrayCommAddrObjectFields.Add(CaiMPres);
            }

            return arrayCommAddrObjectFields.ToArray();
        }

        /// <summary>
        /// Copies the name, the description and the connector and contact id pair of a group DTO
        /// onto the group, turning nulls into empty strings. A missing id leaves ExternalSource and
        /// ExternalId empty.
        /// </summary>
        private void SetGroupDtoToGroup(Group group, ContactGroupDTO dtoGroup)
        {
            string sDirectoryId = "";
            string sContactId = "";
            string sGroupName = "";
            string sGroupDescription = "";

            sGroupName = GetString(dtoGroup.name);
            sGroupDescription = GetString(dtoGroup.description);

            if (dtoGroup.id != null)
            {
                sDirectoryId = GetString(dtoGroup.id.directoryConnector);
                sContactId = GetString(dtoGroup.id.contactId);
            }

            group.Name = sGroupName;
            group.Description = sGroupDescription;
            group.ExternalSource = sDirectoryId;
            group.ExternalId = sContactId;
        }

        /// <summary>
        /// Copies everything except Format, so the target keeps its own format. For matched
        /// addresses the formats already agree, because both have the same type and the type is
        /// derived from the format.
        /// </summary>
        private static void SetCommAdrInfoToCommAddr(CommAddr commaddr, CommAddrInfo commaddrinfo)
        {
            commaddr.InternationalValue = commaddrinfo.InternationalValue;
            commaddr.UserValue = commaddrinfo.UserValue;
            commaddr.Descr = commaddrinfo.Descr;
            commaddr.Usage = commaddrinfo.Usage;
        }

        /// <summary>
        /// Returns the passed string. In case the string isNull a
        /// empty string will be returned.
        /// </summary>
        /// <param name="sIn">String which should be checked.</param>
        /// <returns>Saved string.</returns>
        private static string GetString(string sIn)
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

        /// <summary>
        /// Dispatches by criteria. A lone non-empty SymphoniaID goes to SearchSymUserContacts. AND
        /// runs one server search per name criterion and one number lookup per NormalizedPhone, and
        /// concatenates the results. Any other operation puts first and last name into a single
        /// search. An unsupported criterion throws, the outer catch reports it, and the list built
        /// so far is returned.
        /// </summary>
        protected override IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Siemens.OptiClient.DirectoryService.Directory directory)
        {
            TWE("SearchOnDirectory", null);
            List<Contact> colContacts = new List<Contact>();

            try
            {
                if (m_managementContact != null && searchCriteria != null)
                {
                    if ((searchCriteria.Keys.Count == 1)
                        && searchCriteria.ContainsKey(Criterions.SymphoniaID)
                        && !string.IsNullOrEmpty(searchCriteria[Criterions.SymphoniaID]))
                    {
                        // The id is trimmed before the lookup, so the cache key carries no
                        // surrounding spaces.
                        string sSymUserId = searchCriteria[Criterions.SymphoniaID].Trim();
                        colContacts = SearchSymUserContacts(sSymUserId);
                    }
                    else if (searchCriteria.Operation == Operation.AND)
                    {
                        // Into APC AND is not supported. Therefore a special APC behaviour was introduced!
                        // If some values are unknown (for example no right to retrieve some directories)
                        // then only the rest of the search will performed. 
                        // This means search criteria will be defined to AND but will act wild.
                        string sFirstName = "";
                        string sLastName = "";
                        string sPhone = "";
                        // Example: FirstName Jo* and LastName Sm* send one search for first name
                        // Jo and one for last name Sm. The result holds both sets, so a contact
                        // matching both appears twice.
                        foreach (Criterions crit in searchCriteria.Keys)
                        {
                            switch (crit)
                            {
                                case Criterions.FirstName:
                                    // Asterisks are removed, so Jo* and *Jo* both search for Jo.
                                    sFirstName = searchCriteria[crit].Trim().Replace("*", "");
                                    if (string.IsNullOrEmpty(sFirstName))
                                    {
                                        sFirstName = "";
                                    }
                                    colContacts.AddRange(SearchContacts(sFirstName, "", "", directory.Id, false));
                                    break;
                                case Criterions.LastName:
                                    sLastName = searchCriteria[crit].Trim().Replace("*", "");
                                    if (string.IsNullOrEmpty(sLastName))
                                    {
                                        sLastName = "";
                                    }
                                    colContacts.AddRange(SearchContacts("", "", sLastName, directory.Id, false));
                                    break;
                                case Criterions.Phone:
                                    sPhone = searchCriteria[crit].Trim().Replace("*", "");
                                    break;
                                case Criterions.NormalizedPhone:
                                    // The number is only trimmed; asterisks are kept.
                                    // LookupContacts checks local contacts before it asks the
                                    // server.
                                    colContacts.AddRange(LookupContacts(searchCriteria[crit].Trim(), directory));
                                    break;
                                default:
                                    string sError = "ContactDirectory Error: SearchOnDirectory doesn't support criteria " + crit.ToString();
                                    if (Trace.Active)
                                        TW(sError);
                                    throw new Exception(sError);
                            }
                        }
                    }
                    else
                    {
                        string sFirstName = "";
                        string sLastName = "";
                        string sPhone = "";
                        foreach (Criterions crit in searchCriteria.Keys)
                        {
                            switch (crit)
                            {
                                case Criterions.FirstName:
                                    sFirstName = searchCriteria[crit].Trim().Replace("*", "");
                                    sPhone.Replace("*", "");
                                    break;
                                case Criterions.LastName:
                                    sLastName = searchCriteria[crit].Trim().Replace("*", "");
                                    break;
                                case Criterions.Phone:
                                    sPhone = searchCriteria[crit].Trim().Replace("*", "");
                                    break;
                                default:
                                    string sError = "ContactDeviceService Error: SearchOnDirectory doesn't support criteria " + crit.ToString();
                                    TW(sError);
                                    throw new Exception(sError);
                            }
                        }
                        // Both names go into one server call on this directory, unlike the AND
                        // branch, which searches each name separately.
                        colContacts = SearchContacts(sFirstName, "", sLastName, directory.Id, false);
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("SearchOnDirectory", null);
            return colContacts;
        }

        /// <summary>
        /// A fixed identifier, the same string as the id passed to the base constructor.
        /// </summary>
        public override string Id
        {
            get { return "ContactDirectoryService"; }
        }

        public override string Text
        {
            get { return l_sSystemUsers; }
        }


        /// <summary>
        /// Lookup contact(s) by its number
        /// </summary>
        /// <param name="sNormalizedValue">The Phonenumber of the desired Contact</param>
        /// <returns>Contact if unique found or null</returns>
        private IEnumerable<Contact> LookupContacts(string sNormalizedValue, Siemens.OptiClient.DirectoryService.Directory directory)
        {
            // Local contacts win: the ContactManager is searched first by international tel value.
            // The server is queried on the given directory only when no local contact is found and
            // the manager is connected. Server hits are converted the same way as search results.
            TWE("LookupContacts", "NormalizedValue = '" + sNormalizedValue + "'");
            List<Contact> contacts = null;

            try
            {
                BasicContactDTO[] colbasiccontactDTO = null;
                contacts = new List<Contact>();

                // server connection is already started
                PhoneDTO phoneDTO = new PhoneDTO();
                phoneDTO.normalizedValue = sNormalizedValue;

                contacts.AddRange(LookupPrivateContacts(sNormalizedValue));
                if (contacts.Count <= 0 && m_managementContact.Connected)
                {
                    List<string> activeDirTypes = new List<string>();
                    activeDirTypes.Add(directory.Id);
                    colbasiccontactDTO = m_managementContact.FindContactByNumberAndConnector(phoneDTO, activeDirTypes);

                    if (colbasiccontactDTO != null)
                    {
                        Contact contact = null;
                        foreach (BasicContactDTO basiccontactDTO in colbasiccontactDTO)
                        {
                            contact = new Contact();
                            SetContactDtoToContact(contact, basiccontactDTO, false, true);
                            SynchronizeCommAddrs(contact, basiccontactDTO, false);
                            contacts.Add(contact);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("LookupContacts", contacts.Count.ToString() + " Contacts found");
            return contacts;
        }

        /// <summary>
        /// Lookup private contact(s) by its number
        /// </summary>
        /// <param name="sNormalizedValue">The Phonenumber of the desired Contact</param>
        /// <returns>Contact if unique found or null</returns>
        private IEnumerable<Contact> LookupPrivateContacts(string sNormalizedValue)
        {
            // Several addresses of one contact can carry the same number, so the Contains check
            // adds each contact only once. Addresses without an owning contact are skipped.
            TWE("LookupPrivateContacts", "NormalizedValue = '" + sNormalizedValue + "'");
            List<Contact> contacts = new List<Contact>();
            foreach (var commAddr in ContactManager.CommAddrs.GetItemsByInternationalId(sNormalizedValue, c_sFormatTel))
            {
                if (commAddr.Contact != null && !contacts.Contains(commAddr.Contact))
                {
                    contacts.Add(commAddr.Contact);
                }
            }
            TWL("LookupPrivateContacts", contacts.Count.ToString() + " Contacts found");
            return contacts;
        }

        /// <summary>
        /// Builds a contact directly from a DTO without SynchronizeCommAddrs, and every address is
        /// created read-only. Phone and email usages come from GetUsage. Fax entries are kept only
        /// when named businessfax in any case. SIP entries keep their DTO name as description and
        /// usage. FindContactByPhoneNumber uses this for contacts not in the ContactManager. Any
        /// exception makes it return null.
        /// </summary>
        private Contact CreateContactOld(BasicContactDTO basiccontactDTO)
        {
            TWE("CreateContact", "BasicContactDTO[" + basiccontactDTO.lastName + ", " + basiccontactDTO.givenName + "], [" +
                basiccontactDTO.symIdentityOfContact + "]");
            Contact contact = null;

            try
            {
                // create contact
                Contact createContact = new Contact();

                // first and last name
                createContact.Name = basiccontactDTO.lastName;
                createContact.FirstName = basiccontactDTO.givenName;
                
                // postal address
                if (basiccontactDTO.postalAddress != null)
                {
                    createContact.Address = basiccontactDTO.postalAddress.street;
                    createContact.City = basiccontactDTO.postalAddress.city;
                    createContact.Company = basiccontactDTO.postalAddress.companyName;
                    createContact.Department = basiccontactDTO.postalAddress.department;
                    createContact.RoomNumber = basiccontactDTO.postalAddress.room;
                    createContact.HomePage = basiccontactDTO.postalAddress.homeURL;
                    createContact.ZipCode = basiccontactDTO.postalAddress.postalCode;
                    createContact.Country = basiccontactDTO.postalAddress.countryCode;
                    createContact.State = basiccontactDTO.postalAddress.stateOrProvince;
                }

                // external id
                createContact.ExternalSource = basiccontactDTO.id.directoryConnector;
                createContact.CustomFields.Set("SymUserId", basiccontactDTO.symIdentityOfContact);

                string sFormat;

                // decoratorspecific object field --> create XMP field
                if (basiccontactDTO.decoratorSpecificProperties != null)
                {
                    foreach (Symphonia.Services.ContactWebService.Property prop in basiccontactDTO.decoratorSpecificProperties)
                    {
                        if (prop != null)
                        {
                              string sKey = prop.key;
                              
                            // XMP handling
                            try
                            {
                              // Each property is read in its own try, so a failure such as a
                              // non-string value in the cast is traced and the remaining
                              // properties are still read.
                              if (sKey == _IMADDRESS && !string.IsNullOrEmpty((string)prop.value))
                              {
                                  sFormat = c_sFormatXmp;
                                  CommAddr.PredefinedUsages eImUsage = CommAddr.PredefinedUsages.ImAddress;
                                  string sXmppDescription = CommAddr.GetPredefinedDescription(eImUsage);
                                  string sXmppValue = (string)prop.value;

                                  CommAddr commXmpp = null;
                                  commXmpp = new CommAddr(createContact.Cnt, sXmppDescription, sXmppValue, sXmppValue, sFormat);
                                  commXmpp.Usage = eImUsage.ToString();
                                  commXmpp.ReadOnly = true;
                                  createContact.AddCommAddr(commXmpp);
                              }
                            }
                            catch (Exception ex)
                            {
                                Failure.DoStackTrace(ex);
                                TW("CreateContact " + _IMADDRESS + " Error - Is not possible to read the " + _IMADDRESS + ". ContactId = [" + basiccontactDTO.id.contactId + "]");
                            }

                            // notice handling
                            try
                            {
                              if (sKey == _NOTICE && !string.IsNullOrEmpty((string)prop.value))
                              {
                                  string sXmppValue = (string)prop.value;
                                  createContact.Notice = sXmppValue;
                              }
                            }
                            catch (Exception ex)
                            {
                                Failure.DoStackTrace(ex);
                                TW("CreateContact " + _NOTICE + " Error - Is not possible to read the " + _NOTICE + ". ContactId = [" + basiccontactDTO.id.contactId + "]");
                            }
                        }
                    }
                }

                // PhoneList processing
                if (basiccontactDTO.phoneList != null)
                {
                    sFormat = c_sFormatTel;
                    foreach (PhoneDTO phoneDTO in basiccontactDTO.phoneList)
                    {
                        // GetUsage falls back to TelefoneWork for names it does not know, so an
                        // unrecognised phone name still yields a work phone address.
                        CommAddr.PredefinedUsages eUsage = GetUsage(c_sFormatTel, phoneDTO.name);
                        string sDescription = CommAddr.GetPredefinedDescription(eUsage);

                        CommAddr commaddr = null;
                        if (string.IsNullOrEmpty(phoneDTO.normalizedValue))
                        {
                            commaddr = new CommAddr(createContact.Cnt, sDescription, phoneDTO.value, "", sFormat);
                        }
                        else
                        {
                            commaddr = new CommAddr(createContact.Cnt, sDescription, phoneDTO.value, phoneDTO.normalizedValue, sFormat);
                        }
                        commaddr.ReadOnly = true;
                        commaddr.Usage = eUsage.ToString();
                        createContact.AddCommAddr(commaddr);
                    }
                }
                else
                {
                    TW("ContactDirectoryservice CreateContact [PhoneList field is null].");
                }

                // FaxList
                if (basiccontactDTO.faxList != null)
                {
                    // Fax numbers use the tel format as well, so they share the format of phone
                    // numbers and differ only in usage and description.
                    sFormat = c_sFormatTel;
                    foreach (FaxDTO faxDTO in basiccontactDTO.faxList)
                    {
                        CommAddr commaddr = null;
                        string sDescription;
                        string sUsage;
                        string sName = faxDTO.name.ToLowerInvariant();
                        if (sName == c_sFax.ToLowerInvariant())
                        {
                            sUsage = CommAddr.PredefinedUsages.FaxWork.ToString();
                            sDescription = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.FaxWork);
                        }
                        else
                        {
                            // Unknown fax usage - do nothing
                            Failure.DoDevelopmentRequest("Unknown Name = " + faxDTO.name);
                            continue;
                        }

                        if (string.IsNullOrEmpty(faxDTO.normalizedValue))
                        {
                            commaddr = new CommAddr(createContact.Cnt, sDescription, faxDTO.value, "", sFormat);
                        }
                        else
                        {
                            commaddr = new CommAddr(createContact.Cnt, sDescription, faxDTO.value, faxDTO.normalizedValue, sFormat);
                        }
                        commaddr.ReadOnly = true;
                        commaddr.Usage = sUsage;
                        createContact.AddCommAddr(commaddr);
                    }
                }
                else
                {
                    TW("ContactDirectoryservice CreateContact [FaxList field is null].");
                }

                if (basiccontactDTO.emailList != null)
                {
                    sFormat = c_sFormatMailTo;
                    foreach (EmailDTO emailDTO in basiccontactDTO.emailList)
                    {
                        CommAddr.PredefinedUsages eUsage = GetUsage(sFormat, emailDTO.name);
                        string sDescription = CommAddr.GetPredefinedDescription(eUsage);

                        CommAddr commaddr = null;
                        if (string.IsNullOrEmpty(emailDTO.normalizedValue))
                        {
                            commaddr = new CommAddr(createContact.Cnt, sDescription, emailDTO.value, "", sFormat);
                        }
                        else
                        {
                            commaddr = new CommAddr(createContact.Cnt, sDescription, emailDTO.value, emailDTO.normalizedValue, sFormat);
                        }
                        commaddr.ReadOnly = true;
                        commaddr.Usage = eUsage.ToString();
                        createContact.AddCommAddr(commaddr);
                    }
                }
                else
                {
                    TW("ContactDirectoryservice CreateContact [EmailList field is null].");
                }

                // SipList processing
                if (basiccontactDTO.sipList != null)
                {
                    sFormat = "sip";
                    foreach (SipDTO SipDTO in basiccontactDTO.sipList)
                    {
                        CommAddr commaddr = null;
                        if (string.IsNullOrEmpty(SipDTO.normalizedValue))
                        {
                            commaddr = new CommAddr(createContact.Cnt, SipDTO.name, SipDTO.value, "", sFormat);
                        }
                        else
                        {
                            commaddr = new CommAddr(createContact.Cnt, SipDTO.name, SipDTO.value, SipDTO.normalizedValue, sFormat);
                        }
                        string sName = SipDTO.name.ToLowerInvariant();
                        commaddr.ReadOnly = true;
                        commaddr.Usage = SipDTO.name;
                        createContact.AddCommAddr(commaddr);
                        Failure.DoDevelopmentRequest("Unknown Name = " + SipDTO.name);
                    }
                }
                contact = createContact;
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("CreateContact", contact);
            return contact;
        }

        /// <summary>
        /// Searches one connector by name parts and converts each hit the same way Search does.
        /// Asking for 51 lets a 51st hit set IsSizeLimitExceeded, and the counter stops conversion
        /// after 51 contacts. A contact with an empty ExternalSource gets the searched connector
        /// id, so every result names its directory. An exception returns whatever was converted
        /// before it.
        /// </summary>
        private List<Contact> SearchContacts(string sFirstName, string sMiddleName, string sLastName, string sDirectoryConnector, bool bPrivate)
        {
            TWE("SearchContacts", "SearchContacts - FirstName[" + sFirstName + "] MiddleName[" + sMiddleName + "] LastName[" + sLastName + "]");
            List<Contact> contacts = null;

            try
            {
                contacts = new List<Contact>();
                BasicContactDTO[] colbasiccontactDTO = m_managementContact.FindContactByName(sFirstName, sMiddleName, sLastName, 51,
                                                                                new[] { sDirectoryConnector }, bPrivate);
                if (colbasiccontactDTO != null)
                {
                    if (colbasiccontactDTO.Length > 50)
                    {
                        IsSizeLimitExceeded = true;
                    }
                    
                    int i = 0;
                    foreach (BasicContactDTO basiccontactDTO in colbasiccontactDTO)
                    {
                        if (i == 51)
                        {
                            TW("SearchContacts - The number of the returned contacs is over then 51. The contacts creation was aborted. Firstname[" + sFirstName + "] MiddleName [" + sMiddleName + "] Lastname[" + sLastName + "].");
                            break;
                        }
                        Contact contact = new Contact();
                        SetContactDtoToContact(contact, basiccontactDTO, false, true);
                        SynchronizeCommAddrs(contact, basiccontactDTO, false);
                        if (string.IsNullOrEmpty(contact.ExternalSource))
                        {
                            contact.ExternalSource = sDirectoryConnector;
                        }
                        
                        // Workaround
                        if (contact.ExternalSource == "svc-virtualdirectoryconnectorocs"
                            && !string.IsNullOrEmpty(basiccontactDTO.displayName)
                            && string.IsNullOrEmpty(basiccontactDTO.givenName)
                            && string.IsNullOrEmpty(basiccontactDTO.lastName))
                        {
                            // For that connector, a hit with only a display name would otherwise
                            // have empty first and last names, so the display name is used as the
                            // last name.
                            contact.LastName = basiccontactDTO.displayName;
                        }

                        contacts.Add(contact);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("SearchContacts", null);
            return contacts;
        }

        /// <summary>
        /// A three-level lookup that returns at most one contact. It tries the SymUserId cache,
        /// then a ContactManager search on the SymUserId custom field, then the server, asking for
        /// one hit. A hit from the second or third level is stored in the cache under the given id.
        /// An empty list means no level found the user.
        /// </summary>
        private List<Contact> SearchSymUserContacts(string sSymUserId)
        {
            TWE("SearchSymUserContacts", null);
            var contacts = new List<Contact>();

            try
            {
                if (m_listSymUserContacts.ContainsKey(sSymUserId))
                {
                    contacts.Add(m_listSymUserContacts[sSymUserId]);
                    return contacts;
                }
                
                var foundContacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sSymUserId);
                var n = 0;
                // Only the first local match is used, because the loop returns on its first pass.
                while (n < foundContacts.Length)
                {
                    var contact = foundContacts[n];
                    
                    if (m_listSymUserContacts.ContainsKey(sSymUserId))
                    {
                        m_listSymUserContacts[sSymUserId] = contact;
                    }
                    else
                    {
                        m_listSymUserContacts.Add(sSymUserId, contact);
                    }
                    contacts.Add(contact);
                    return contacts;
                }
            }
            catch (ThreadAbortException)
            {
                TW("ThreadAbortException");
            }
            catch (Exception ex)
            {
                TW("SearchSymUserContacts Error - Dictionary cache or Search in local ContactList error.");
                Failure.DoDevelopmentRequest(ex);
            }

            try
            {
                BasicContactDTO[] basiccontactDTOs = null;

                // request service data if no local contact was found
                try
                {
                    // The server is asked only while connected; otherwise the method returns the
                    // empty list.
                    if (m_managementContact.Connected)
                    {
                        basiccontactDTOs = m_managementContact.FindContactBySymUser(sSymUserId, 1);
                    }
                    else
                    {
                        TW("SearchSymUserContacts(" + sSymUserId + "): ContactServiceManagement isn't already connected. Contact can't be found.");
                    }
                }
                catch (ThreadAbortException)
                {
                    TW("ThreadAbortException");
                }
                catch (Exception ex)
                {
                    Failure.DoException(ex);
                }

                if (basiccontactDTOs != null)
                {
                    // Several hits are traced as a non-unique id, and the first hit is still
                    // returned and cached.
                    if (basiccontactDTOs.Length > 1)
                    {
                        TW("SearchContactsForExternalID error: " + l_sNotUnique + " ExternalID [" + sSymUserId + "].");
                    }

                    foreach (BasicContactDTO basiccontactDTO in basiccontactDTOs)
                    {
                        Contact contact = new Contact();
                        SetContactDtoToContact(contact, basiccontactDTO, false, true);
                        SynchronizeCommAddrs(contact, basiccontactDTO, false);
                        
                        if (m_listSymUserContacts.ContainsKey(sSymUserId))
                        {
                            m_listSymUserContacts[sSymUserId] = contact;
                        }
                        else
                        {
                            m_listSymUserContacts.Add(sSymUserId, contact);
                        }
                        contacts.Add(contact);
                        return contacts;
                    }
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
            TWL("SearchSymUserContacts", null);
            return contacts;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no synchronizing object
        /// is set. The resync runs only while the manager is connected.
        /// </summary>
        private void TimerSyncContactList_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            TWE("TimerSyncContactList_Elapsed", null);
            if (m_managementContact.Connected)
            {
                LookForAddedAndRemovedContacts();
            }
            TWL("TimerSyncContactList_Elapsed", null);
        }

        /// <summary>
        /// A presence update from another user who is missing from the email map triggers an
        /// immediate resync. The timer is stopped and started around the resync, which restarts its
        /// hourly countdown. Updates about the own user are ignored.
        /// </summary>
        private void EventBroker_PresenceStatusUpdateEvent(object sender, EventBrokerEventArgs e)
        {
            TWE("EventBroker_PresenceStatusUpdateEvent", null);
            if (m_managementContact.Connected)
            {
                V2PresenceStatusUpdateEvent _event = e.EventDto as V2PresenceStatusUpdateEvent;

                if (_event != null && _event.userId != m_provider.Parameters.Connection.SymUserId)
                {
                    bool bFound = false;
                    // The lock covers only the scan. The resync takes the same lock again itself.
                    lock (m_listEmailContacts)
                    {
                        foreach (BasicContactDTO basicContact in m_listEmailContacts.Values)
                        {
                            if (basicContact.symIdentityOfContact == _event.userId)
                            {
                                bFound = true;
                                break;
                            }
                        }
                    }

                    if (!bFound)
                    {
                        m_timerSyncContactList.Stop();
                        LookForAddedAndRemovedContacts();
                        m_timerSyncContactList.Start();
                    }
                }
            }
            TWL("EventBroker_PresenceStatusUpdateEvent", null);
        }

        /// <summary>
        /// Compares the email map before and after a refill by sym identity, and writes each added
        /// or removed contact to the trace. The first snapshot, the refill and the second snapshot
        /// happen under one lock. FillEmailContactsList takes that lock again, which works because
        /// a C# lock is reentrant on the same thread. If the refill gets no server answer, the map
        /// is unchanged and no differences are reported.
        /// </summary>
        private void LookForAddedAndRemovedContacts()
        {
            TWE("LookForAddedAndRemovedContacts", null);
            List<BasicContactDTO> added = new List<BasicContactDTO>();
            List<BasicContactDTO> removed = new List<BasicContactDTO>();

            List<BasicContactDTO> oldEmailContacts = new List<BasicContactDTO>();
            List<BasicContactDTO> newEmailContacts = new List<BasicContactDTO>();

            lock (m_listEmailContacts)
            {
                oldEmailContacts.AddRange(m_listEmailContacts.Values);
                FillEmailContactsList();
                newEmailContacts.AddRange(m_listEmailContacts.Values);
            }

            // The map holds one entry per email value, so a contact with two emails appears twice
            // among the values. The Contains checks keep each DTO only once in added and removed.
            foreach (BasicContactDTO newBasicContact in newEmailContacts)
            {
                bool bFound = false;

                foreach (BasicContactDTO oldBasicContact in oldEmailContacts)
                {
                    if (newBasicContact.symIdentityOfContact == oldBasicContact.symIdentityOfContact)
                    {
                        bFound = true;
                        break;
                    }
                }

                if (!bFound && !added.Contains(newBasicContact))
                {
                    added.Add(newBasicContact);
                    TW("LookForAddedAndRemovedContacts - Found an added contact: " + newBasicContact.ToString());
                }
            }

            foreach (BasicContactDTO oldBasicContact in oldEmailContacts)
            {
                bool bFound = false;
                
                foreach (BasicContactDTO newBasicContact in newEmailContacts)
                {
                    if (oldBasicContact.symIdentityOfContact == newBasicContact.symIdentityOfContact)
                    {
                        bFound = true;
                        break;
                    }
                }

                if (!bFound && !removed.Contains(oldBasicContact))
                {
                    removed.Add(oldBasicContact);
                    TW("LookForAddedAndRemovedContacts - Found a removed contact: " + oldBasicContact.ToString());
                }
            }
            TWL("LookForAddedAndRemovedContacts", null);
        }

        /// <summary>
        /// Rebuilds the email map from all contacts of the private connectors. It falls back to
        /// svc-contactlist when none are configured or the configuration call fails. Contacts are
        /// requested with null name parts and a limit of 1024. Only contacts with a sym identity
        /// and an email list are kept. The method does nothing while disconnected.
        /// </summary>
        private void FillEmailContactsList()
        {
            TWE("FillEmailContactsList", null);
            if (m_managementContact.Connected)
            {
                string[] connectorIds;

                // try to get all supported connector ids        
                try
                {
                    PrivateContactDirectoryConnectorDTO[] privateConnectors = m_managementContactConfiguration.GetPrivateContactConnectors();
                    if (privateConnectors != null && privateConnectors.Length != 0)
                    {
                        connectorIds = new string[privateConnectors.Length];
                        for (var i = 0; i < privateConnectors.Length; i++)
                        {
                            connectorIds[i] = privateConnectors[i].id;
                        }
                    }
                    else
                    {
                        connectorIds = new[] { "svc-contactlist" };
                    }
                }
                catch
                {
                    connectorIds = new[] { "svc-contactlist" };
                }

                if (Trace.Active)
                {
                    StringBuilder sb = new StringBuilder();

                    // connectorIds always has at least one element here, so the last id is
                    // appended without a separator; the ids a and b trace as a, b.
                    for (int n = 0; n < connectorIds.Length - 1; n++)
                    {
                        sb.Append(connectorIds[n]);
                        sb.Append(", ");
                    }
                    sb.Append(connectorIds[connectorIds.Length - 1]);

                    TW("FillEmailContactsList - Using the following connector(s): " + sb.ToString());
                }

                BasicContactDTO[] basiccontactDTOs = null;

                // FindAllContacts with null/null/null => only higher limit in count is given
                basiccontactDTOs = m_managementContact.FindContactByName(null, null, null, 1024, connectorIds);

                // A null answer skips the Clear, so the previous map stays in use.
                if (basiccontactDTOs != null)
                {
                    lock (m_listEmailContacts)
                    {
                        m_listEmailContacts.Clear();

                        // fill local buffer with all email contacts and the symUserId
                        foreach (BasicContactDTO basicContact in basiccontactDTOs)
                        {
                            if (!string.IsNullOrEmpty(basicContact.symIdentityOfContact) && basicContact.emailList != null)
                            {
                                foreach (Symphonia.Services.ContactWebService.EmailDTO email in basicContact.emailList)
                                {
                                    // Keys are the raw email values, so the first contact wins for
                                    // a shared address. The same address in different case gives
                                    // separate entries.
                                    if (!m_listEmailContacts.ContainsKey(email.value))
                                    {
                                        m_listEmailContacts.Add(email.value, basicContact);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            TWL("FillEmailContactsList", null);
        }


        /// <summary>
        /// Resolves an email to the sym identity of the cached server contact, or returns null when
        /// the email is not in the map.
        /// </summary>
        public string GetSymIdByEmail(string email)
        {
            BasicContactDTO contact = GetContactByEmail(email);
            if (contact != null)
            {
                return contact.symIdentityOfContact;
            }
            return null;
        }

        /// <summary>
        /// The lookup is an exact, case-sensitive key match against the values stored by
        /// FillEmailContactsList. An empty or null email returns null without taking the lock.
        /// </summary>
        public BasicContactDTO GetContactByEmail(string email)
        {
            BasicContactDTO foundcontact = null;
            if (!string.IsNullOrEmpty(email))
            {
                lock (m_listEmailContacts)
                {
                    m_listEmailContacts.TryGetValue(email, out foundcontact);
                }
            }
            return foundcontact;
        }

        /// <summary>
        /// A linear scan over the cached DTOs by sym identity. An empty or null id is reported as
        /// not existing.
        /// </summary>
        public bool ContactExists(string symId)
        {
            bool bRet = false;

            if (!string.IsNullOrEmpty(symId))
            {
                lock (m_listEmailContacts)
                {
                    foreach (BasicContactDTO contactValue in m_listEmailContacts.Values)
                    {
                        if (contactValue.symIdentityOfContact == symId)
                        {
                            bRet = true;
                            break;
                        }
                    }
                }
            }
            return bRet;
        }


        /// <summary>
        /// Retrieves display name of contact searched by number from
        /// PridaLor service.
        /// </summary>
        /// <param name="sPhoneNumber">Phone number used for search.</param>
        /// <returns>Display name of found contact or "?".</returns>
        public string GetDisplayNameByNumber(string sPhoneNumber)
        {
            // "?" means no usable hit was found before the search ended or threw. For a single hit
            // the display name is used, or the last name and given name joined by a comma when it
            // is empty. For several hits the first non-empty name is taken, and any later
            // svc-globalcontactlist hit with a different name replaces it. Example: a private hit
            // A, then global hits B and C, give C.
            TWE("GetDisplayNameByNumber", "PhoneNumber[" + sPhoneNumber + "]");
            string sDisplayName = "?";

            try
            {
                PhoneDTO phoneDTO = new PhoneDTO();
                phoneDTO.normalizedValue = sPhoneNumber;

                BasicContactDTO[] colbasiccontactDTO = null;
                colbasiccontactDTO = m_managementContact.FindContactByNumber(phoneDTO);

                if (colbasiccontactDTO != null)
                {
                    if (colbasiccontactDTO.Length == 1)
                    {
                        if (colbasiccontactDTO[0].displayName != "")
                        {
                            sDisplayName = colbasiccontactDTO[0].displayName;
                        }
                        else
                        {
                            sDisplayName = colbasiccontactDTO[0].lastName + "," + colbasiccontactDTO[0].givenName;
                        }
                    }
                    else
                    {
                        foreach (BasicContactDTO basiccontactDTO in colbasiccontactDTO)
                        {
                            string sTempDisplayName = basiccontactDTO.displayName;
                            if (sTempDisplayName == "")
                            {
                                sTempDisplayName = basiccontactDTO.lastName + "," + basiccontactDTO.givenName;
                            }

                            if (sTempDisplayName != "")
                            {
                                if (sDisplayName == "?")
                                {
                                    sDisplayName = sTempDisplayName;
                                }
                                else if (basiccontactDTO.id.directoryConnector == "svc-globalcontactlist" && sDisplayName != sTempDisplayName)
                                {
                                    sDisplayName = sTempDisplayName;
                                }
                            }
                        }
                    }
                }
                else
                {
                    TW("The DisplayName from PhoneNumber [" + sPhoneNumber + "] was not found");
                }
            }
            catch (Exception ex)
            {
                TW("GetDisplayNameByNumber Error - \n" + ex.Message);
            }
            TWL("GetDisplayNameByNumber", null);
            return sDisplayName;
        }

        /// <summary>
        /// Resolves a number to a contact only when the chosen hit is a sym user with a contact id.
        /// A contact already in the ContactManager under that contact id is returned as it is.
        /// Otherwise a contact that is not added to the ContactManager is built with
        /// CreateContactOld. Exceptions are traced and give null.
        /// </summary>
        internal Contact FindContactByPhoneNumber(string sPhoneNumber)
        {
            TWE("FindContactByPhoneNumber", "PhoneNumber = '" + sPhoneNumber + "'");

            try
            {
                PhoneDTO phoneDto = new PhoneDTO();
                phoneDto.normalizedValue = sPhoneNumber;
                var basicContactDtos = m_managementContact.FindContactByNumber(phoneDto);

                if (basicContactDtos == null)
                {
                    TWL("FindContactByPhoneNumber", "Contact not found");
                    return null;
                }

                BasicContactDTO basicContactDto = null;
                // With several hits, only those with a sym identity are candidates. The loop stops
                // at the first candidate whose owner identity contains globalcontactlist.
                if (basicContactDtos.Length != 1)
                {
                    var nSpcUsers = 0;
                    foreach (var singleBasicContactDto in basicContactDtos)
                    {
                        // SPCUser
                        if (!string.IsNullOrEmpty(singleBasicContactDto.symIdentityOfContact))
                        {
                            // contact belongs to the global phone book
                            if (singleBasicContactDto.symIdentityOfOwner != null && singleBasicContactDto.symIdentityOfOwner.IndexOf("globalcontactlist") >= 0)
                            {
                                // this contact will be used
                                basicContactDto = singleBasicContactDto;
                                break;
                            }
                            basicContactDto = singleBasicContactDto;
                            nSpcUsers++;
                        }
                    }

                    if (nSpcUsers == 0)
                    {
                        TWL("FindContactByPhoneNumber", "Found Contacts are no symphonia users");
                        return null;
                    }
                }
                else
                {
                    basicContactDto = basicContactDtos[0];
                }

                if (string.IsNullOrEmpty(basicContactDto.id.contactId))
                {
                    TWL("FindContactByPhoneNumber", "contact has no id");
                    return null;
                }

                // SPCUser
                if (string.IsNullOrEmpty(basicContactDto.symIdentityOfContact))
                {
                    TWL("FindContactByPhoneNumber", "Found Contact is not a symphonia user");
                    return null;
                }

                // The ContactManager lookup uses the server contact id as external id, so a
                // contact already stored locally is returned instead of a new copy.
                var contact = ContactManager.Contacts.GetItemByExternalId(basicContactDto.id.contactId);
                if (contact != null)
                {
                    // found in own list
                    TWL("FindContactByPhoneNumber", "Found own Contact = " + contact.Text);
                    return contact;
                }

                contact = CreateContactOld(basicContactDto);

                TWL("FindContactByPhoneNumber", "Found Contact = " + contact.Text);
                return contact;
            }
            catch (Exception ex)
            {
                TW("FindContactByPhoneNumber - " + ex.Message);
            }
            TWL("FindContactByPhoneNumber", null);
            return null;
        }

        /// <summary>
        /// Adds the server contact for a sym user to the local list. Up to two hits are requested,
        /// so exactly one hit can be required and an ambiguous id is rejected. The contact keeps
        /// its external source and id, and gets its addresses before it is added. Returns false
        /// when the manager is missing, the id is unknown or not unique, or any step throws.
        /// </summary>
        internal bool AddNewContactToLocalContactListBySymUserId(string sSymUserId)
        {
            TWE("AddNewContactToLocalContactListBySymUserId", "SysmUserId = '" + sSymUserId + "'");

            try
            {
                if (m_managementContact != null)
                {
                    BasicContactDTO[] basicContactDTOs = m_managementContact.FindContactBySymUser(sSymUserId, 2);

                    if (basicContactDTOs != null && basicContactDTOs.Length == 1)
                    {
                        TWE("AddNewContactToLocalContactListBySymUserId", "SysmUserId = '" + sSymUserId + "' were found as '" + basicContactDTOs[0].displayName + "'");
                        Contact contactToAdd = new Contact();
                        SetContactDtoToContact(contactToAdd, basicContactDTOs[0], true, true);
                        SynchronizeCommAddrs(contactToAdd, basicContactDTOs[0], false);
                        
                        ContactManager.Contacts.Add(contactToAdd);
                        
                        // add a contactGroup to contact. This group is not existent and is saved in LocalDB as a 'groupless' contact
                        //Necessary to show the contact on the Local Contact List
                        ContactGroup contactGroupGroupless = new ContactGroup();
                        contactGroupGroupless.Contact = contactToAdd;
                        contactGroupGroupless.Group = null;
                        ContactManager.ContactGroups.Add(contactGroupGroupless);
                    }
                    else
                    {
                        TWL("AddNewContactToLocalContactListBySymUserId", "Contact was not or multiple found");
                        return false;
                    }
                }
                else
                {
                    TWL("AddNewContactToLocalContactListBySymUserId", "Service is not online");
                    return false;
                }
            }
            catch (Exception ex)
            {
                TW("AddNewContactToLocalContactListByUserID Error: The User could not be added to the contact list.'" + ex.Message + "'");
                Failure.DoDevelopmentRequest(ex);
                TWL("AddNewContactToLocalContactListBySymUserId", false);
                return false;
            }
            // The result is true only when the contact was added without an exception.
            TWL("AddNewContactToLocalContactListBySymUserId", true);
            return true;
        }

        /// <summary>
        /// These are trace helpers. TWE marks the entry into a method, TWL marks the exit with the
        /// return value's text, and both go through TW, which writes nothing unless tracing is
        /// active.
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
        /// Every trace line of this class is written under the SSCDS category.
        /// </summary>
        private void TW(string sText)
        {
            if (!Trace.Active)
                return;

            Trace.WriteLine(sText, "SSCDS");
        }

        /// <summary>
        /// Maps a DTO name to a predefined usage for CreateContactOld, comparing format and name
        /// case-insensitively. Unknown names and formats are reported and fall back to
        /// TelefoneWork; for example, mailto with the name fax gives TelefoneWork. Only tel and
        /// mailto are handled, and neither argument may be null.
        /// </summary>
        internal static CommAddr.PredefinedUsages GetUsage(string sFormat, string sName)
        {
            switch (sFormat.ToLowerInvariant())
            {
                case c_sFormatTel:
                    switch (sName.ToLowerInvariant())
                    {
                        case "business":
                            return CommAddr.PredefinedUsages.TelefoneWork;
                        case "business2":
                            return CommAddr.PredefinedUsages.TelefoneWork2;
                        case "mobile":
                            return CommAddr.PredefinedUsages.TelefoneMobil;
                        case "home":
                            return CommAddr.PredefinedUsages.TelefoneHome;
                    }
                    break;
                case c_sFormatMailTo:
                    switch (sName.ToLowerInvariant())
                    {
                        case "email":
                            return CommAddr.PredefinedUsages.EmailWork;
                        case "email2":
                            return CommAddr.PredefinedUsages.EmailWork2;
                    }
                    break;
                default:
                    Failure.DoDevelopmentRequest("Unknown format = " + sFormat);
                    return CommAddr.PredefinedUsages.TelefoneWork;
            }
            Failure.DoDevelopmentRequest("Unknown name = " + sFormat + ":" + sName);
            return CommAddr.PredefinedUsages.TelefoneWork;
        }

        /// <summary>
        /// Carries one server address in the shape of a CommAddr, together with its PridaLorTypes
        /// value. Values are fixed at construction through private setters, and format, values and
        /// usage are stored lower-cased. The DTO constructors derive type, usage and description
        /// from the DTO's name. A name they do not know is reported and leaves the type unknown,
        /// with empty usage and description.
        /// </summary>
        internal class CommAddrInfo
        {
            /// <summary>
            /// The names presence, mediapresence, ocs and xmp double as format strings through
            /// ToString. unknown is the type of any address that matches no case, and
            /// SynchronizeCommAddrs ignores existing addresses of that type.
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
                Sip,
                unknown,
            }


            /// <summary>
            /// These defaults stay in place for any member a constructor does not set, such as the
            /// international value of a fax without a usable number.
            /// </summary>
            private PridaLorTypes m_ePridaLorType = PridaLorTypes.unknown;
            private string m_sDescr = "";
            private string m_sFormat = "";
            private string m_sInternationalValue = "";
            private string m_sUserValue = "";
            private string m_sUsage = "";


            /// <summary>
            /// Used for IM addresses. The description comes from the predefined usage, and the
            /// usage is stored as the lowered enum name.
            /// </summary>
            public CommAddrInfo(PridaLorTypes ePridaLorType, string sFormat, string sInternationalValue, string sUserValue, CommAddr.PredefinedUsages eUsage)
            {
                m_ePridaLorType = ePridaLorType;
                Format = sFormat;
                InternationalValue = sInternationalValue;
                UserValue = sUserValue;
                Usage = eUsage.ToString();
                m_sDescr = CommAddr.GetPredefinedDescription(eUsage);
            }

            /// <summary>
            /// Used for presence entries, where usage and description are free strings.
            /// </summary>
            public CommAddrInfo(PridaLorTypes ePridaLorType, string sFormat, string sInternationalValue, string sUserValue, string sUsage, string sDescr)
            {
                m_ePridaLorType = ePridaLorType;
                Format = sFormat;
                InternationalValue = sInternationalValue;
                UserValue = sUserValue;
                Usage = sUsage;
                m_sDescr = sDescr;
            }

            /// <summary>
            /// Accepts Email or email and Email2 or email2 as names, matched case-sensitively. The
            /// international value falls back to the plain value when no normalized value is given.
            /// </summary>
            public CommAddrInfo(EmailDTO dtoEmail)
            {
                Format = c_sFormatMailTo;
                switch (dtoEmail.name)
                {
                    case c_sEmail1:
                    case "email":
                        m_ePridaLorType = PridaLorTypes.Email;
                        Usage = CommAddr.PredefinedUsages.EmailWork.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.EmailWork);
                        break;
                    case c_sEmail2:
                    case "email2":
                        m_ePridaLorType = PridaLorTypes.Email2;
                        Usage = CommAddr.PredefinedUsages.EmailWork2.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.EmailWork2);
                        break;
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
            /// Names are matched case-sensitively against the capitalised constants and their
            /// lower-case forms, so BUSINESS is unknown. The international value is always the
            /// reduced normalized value; with no normalized value, an empty string is passed to the
            /// reduction.
            /// </summary>
            public CommAddrInfo(PhoneDTO dtoPhone)
            {
                Format = c_sFormatTel;
                switch (dtoPhone.name)
                {
                    case c_sPhoneBusiness:
                    case "business":
                        m_ePridaLorType = PridaLorTypes.Business;
                        Usage = CommAddr.PredefinedUsages.TelefoneWork.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.TelefoneWork);
                        break;
                    case c_sPhoneBusiness2:
                    case "business2":
                        m_ePridaLorType = PridaLorTypes.Business2;
                        Usage = CommAddr.PredefinedUsages.TelefoneWork2.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.TelefoneWork2);
                        break;
                    case c_sPhoneHome:
                    case "home":
                        m_ePridaLorType = PridaLorTypes.Home;
                        Usage = CommAddr.PredefinedUsages.TelefoneHome.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.TelefoneHome);
                        break;
                    case c_sPhoneMobile:
                    case "mobile":
                        m_ePridaLorType = PridaLorTypes.Mobile;
                        Usage = CommAddr.PredefinedUsages.TelefoneMobil.ToString();
                        m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.TelefoneMobil);
                        break;
                    default:
                        Failure.DoDevelopmentRequest("Unknown usage for phone = " + dtoPhone.name);
                        break;
                }
                UserValue = GetString(dtoPhone.value);
                InternationalValue = E164AdressTranslator.Reduce(GetString(dtoPhone.normalizedValue), true);
            }

            /// <summary>
            /// Only BusinessFax or businessfax is accepted. Without a normalized value, the
            /// displayed value is used only when it starts with +, so +123 is reduced while 0123
            /// leaves the international value empty.
            /// </summary>
            public CommAddrInfo(FaxDTO dtoFax)
            {
                Format = c_sFormatTel;
                string sName = dtoFax.name;
                if (sName == c_sFax || sName == "businessfax")
                {
                    m_ePridaLorType = PridaLorTypes.BusinessFax;
                    Usage = CommAddr.PredefinedUsages.FaxWork.ToString();
                    m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.FaxWork);
                }
                else
                {
                    // Unknown fax usage - do nothing
                    Failure.DoDevelopmentRequest("Unknown usage for fax = " + dtoFax.name);
                }
                UserValue = GetString(dtoFax.value);
                if (string.IsNullOrEmpty(dtoFax.normalizedValue))
                {
                    if (!string.IsNullOrEmpty(UserValue) && UserValue.StartsWith("+"))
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
            /// Sip or sip maps to the Sip type with the SoftphoneWork usage. The international
            /// value falls back to the plain value when no normalized value is given.
            /// </summary>
            public CommAddrInfo(SipDTO dtoSip)
            {
                Format = "sip";
                string sName = dtoSip.name;
                if (sName == c_sSip || sName == "sip")
                {
                    m_ePridaLorType = PridaLorTypes.Sip;
                    Usage = CommAddr.PredefinedUsages.SoftphoneWork.ToString();
                    m_sDescr = CommAddr.GetPredefinedDescription(CommAddr.PredefinedUsages.SoftphoneWork);
                }
                else
                {
                    // Unknown SIP usage - do nothing
                    Failure.DoDevelopmentRequest("Unknown usage for sip = " + dtoSip.name);
                }
                UserValue = GetString(dtoSip.value);
                if (string.IsNullOrEmpty(dtoSip.normalizedValue))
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

            public string Format
            {
                get { return m_sFormat; }
                // Format, values and usage are stored in lower case, so they match the lower-case
                // constants used in GetPridaLorType. Descr keeps its case.
                private set { m_sFormat = value.ToLowerInvariant(); }
            }

            public string InternationalValue
            {
                get { return m_sInternationalValue; }
                private set { m_sInternationalValue = value.ToLowerInvariant(); }
            }

            public string UserValue
            {
                get { return m_sUserValue; }
                private set { m_sUserValue = value.ToLowerInvariant(); }
            }

            public string Usage
            {
                get { return m_sUsage; }
                private set { m_sUsage = value.ToLowerInvariant(); }
            }

            public string Descr
            {
                get { return m_sDescr; }
            }

            /// <summary>
            /// Returns the passed string. In case the string isNull a
            /// empty string will be returned.
            /// </summary>
            /// <param name="sIn">String which should be checked.</param>
            /// <returns>Saved string.</returns>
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

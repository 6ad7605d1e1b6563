using System;
using System.Threading;
using System.Timers;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Data;
using Siemens.OptiClient.ProfessionalService;
using Siemens.OptiClient.Presence;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.PresenceTargetService;
using Siemens.OptiClient.CredentialsService;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.AppShareService;
using Siemens.Symphonia.Services.JournalFacadeService;
using Siemens.Symphonia.Services.LicenseGrantingService;
using Siemens.Symphonia.Services.RulesService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.ContactService;
using Siemens.Symphonia.Services.UserService;
using Siemens.Symphonia.Services.UserPreferencesService;
using ComponentInfoManager = Siemens.OptiClient.Common.ComponentInfo.ComponentInfoManager;
using ComponentStates = Siemens.OptiClient.Common.ComponentInfo.ComponentStates;
using InfoItem = Siemens.OptiClient.Common.ComponentInfo.InfoItem;
using IUser = Siemens.OptiClient.ProfessionalService.User;
using Siemens.OptiClient.IpcService;
using Siemens.Diagnostics;
using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.SharedServices.ProfessionalService
{
    /// <summary>
    /// Implements the ProfessionalService.
    /// </summary>
    public class ProfessionalService : Siemens.OptiClient.ProfessionalService.ProfessionalService
    {
        /// <summary>
        /// The standard logger.
        /// </summary>
        private static Siemens.Diagnostics.Logging.ILogger log =
            Siemens.Diagnostics.Logging.LoggerFactory.GetCurrentClassLogger(LOG_CATEGORY);

        /// <summary>
        /// Key into a contact's CustomFields. It is used only to log the matched user's id in
        /// FindPridaLorUserByIdentifier.
        /// </summary>
        private const string symUserIdStr = "SymUserId";

        /// <summary>
        /// The tel format string.  
        /// </summary>
        const string CommAddrFormatTel = "tel";

        /// <summary>
        /// The xmpp format string.
        /// </summary>
        const string CommAddrFormatXmpp = "xmp";

        /// <summary>
        /// The email format string.
        /// </summary>
        const string CommAddrFormatEmail = "mailto";

        /// <summary>
        /// Read only while building a user from its addresses. FindPridaLorUserByIdentifier never
        /// maps an address type to this format, so it cannot be a lookup key there.
        /// </summary>
        const string CommAddrFormatMediaPresence = "mediapresence";

        /// <summary>
        /// The subscription topic for TMW events.
        /// </summary>
        private const string tmwSubscriptionTopic = "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";

        /// <summary>
        /// The provider.
        /// </summary>
        private SharedServicesProvider m_sharedservicesprovider;
        /// <summary>
        /// Kept as the base Provider to subscribe Connected and Disconnected. The
        /// SharedServicesProvider view below is null when the provider is of another type, which is
        /// why every service getter checks it first.
        /// </summary>
        private Siemens.OptiClient.Plugins.Providers.Provider m_provider;

        /// <summary>
        /// The start delegate thread.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread;

        /// <summary>
        /// The professional service info item.
        /// </summary>
        
        private InfoItem m_infoitemProfessionalService = new InfoItem(LOG_CATEGORY, ComponentStates.NotStarted);

        /// <summary>
        ///  Event to trigger waiting for all the services to get connected.
        /// </summary>
        private AutoResetEvent allServicesConnected = new AutoResetEvent(false);


        /// <summary>
        /// Initializes a new instance of the ProfessionalService class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="logonParameters">Logon paramaters for session service</param>
        public ProfessionalService(Siemens.OptiClient.Plugins.Providers.Provider provider, LogonParameters logonParameters)
            : base((Plugin)provider)
        {
            // finally set the service state of the plugin to started
            ServiceState = Plugin.States.Started | Plugin.States.ConnectedOut;

            m_provider = provider;
            m_sharedservicesprovider = provider as SharedServicesProvider;

            // Exposed unchanged through SymphoniaServicesLogonParameter. Start writes the
            // SymUserId from a successful test logon into this same object, so readers see that id
            // only after Start has run.
            this.logonParameters = logonParameters;

            // Connection drives the lifecycle: Connected queues Start on the delegate thread, and
            // Disconnected calls Stop. Start never runs until the provider raises Connected.
            m_provider.Connected += new EventHandler(m_provider_Connected);
            m_provider.Disconnected += new EventHandler(m_provider_Disconnected);

            // create delegate method for asynchronous starting
            m_StartDelegateThread = new StartDelegateThread("ProfessionalServiceStartDelegateThread", ThreadPriority.BelowNormal, 1500, new MethodDelegate(Start), null);
            
            // These handlers subscribe to static events on the managers, so the managers keep a
            // reference to this instance for as long as the subscriptions stay.
            ComponentInfoManager.ComponentItemCountChanged += new EventHandler(ComponentInfoManager_ComponentItemCountChanged);
            ComponentInfoManager.ComponentItemStateChanged += new EventHandler(ComponentInfoManager_ComponentItemStateChanged);
            Siemens.OptiClient.Common.Indications.IndicationsManager.IndicationAdded += new EventHandler<Siemens.OptiClient.Common.Indications.IndicationsManager.IndicationEventArgs>(IndicationsManager_IndicationAdded);
            Siemens.OptiClient.Common.Indications.IndicationsManager.IndicationRemoved += new EventHandler<Siemens.OptiClient.Common.Indications.IndicationsManager.IndicationEventArgs>(IndicationsManager_IndicationRemoved);
        }


        void m_provider_Disconnected(object sender, EventArgs e)
        {
            log.Info("Received a provider disconnected event, stop work.");
            this.Stop();
        }

        void m_provider_Connected(object sender, EventArgs e)
        {
            try
            {
                log.Info("Received a provider connected event, start asynchronous initialization.");
                // Start runs on the delegate thread at below-normal priority, so this handler
                // returns before the test logon is done.
                m_StartDelegateThread.Start();
            }
            catch (ThreadAbortException)
            {
                // The runtime rethrows a ThreadAbortException when this catch block ends, so it is
                // only logged here.
                log.Error("Thread aborted");
            }
            catch (Exception eException)
            {
                Siemens.Diagnostics.Failure.DoDevelopmentRequest(eException);
            }
        }
      
        #region ProfessionalService Overrides

        /// <summary>
        /// Gets the ContactConfigurationManagement object.
        /// </summary>
        public override ContactConfigurationManagement ContactConfigurationManagement
        {
            get { return base.ContactConfigurationManagement; }
        }

        /// <summary>
        /// Gets the JournalFacadeManagement object.
        /// </summary>
        public override JournalFacadeManagement JournalManagement
        {
            get
            {
                // Each service getter returns null unless the shared-services provider exists, the
                // service exists and it reports IsConnected. Callers must handle null both before
                // connection and after a loss of connection.
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.JournalService != null && m_sharedservicesprovider.JournalService.IsConnected)
                {
                    return m_sharedservicesprovider.JournalService.JournalFacadeManagement;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the PresenceManagement object.
        /// </summary>
        public override IPresenceManagement31 PresenceManagement
        {
            get
            {
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.UserPresenceService != null && m_sharedservicesprovider.UserPresenceService.IsConnected)
                {
                    return m_sharedservicesprovider.UserPresenceService.PresenceManagement;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the EventBrokerManagement object.
        /// </summary>
        public override EventBrokerManagement EventBrokerManagement
        {
            get
            {
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.EventBrokerService != null && m_sharedservicesprovider.EventBrokerService.IsConnected)
                {
                    return m_sharedservicesprovider.EventBrokerService.EventBrokerManagement;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the RulesManagement object.
        /// </summary>
        public override IRulesManagement RulesManagement
        {
            get
            {
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.RulesService != null && m_sharedservicesprovider.RulesService.IsConnected)
                {
                    return m_sharedservicesprovider.RulesService.RulesManagement;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the LicenseGranting Management object.
        /// </summary>
        public override LicenseGrantingManagement LicenseGrantingManagement
        {
            get 
            {
                // Here the connection flag sits on the management object itself, and the object is
                // returned directly rather than through a service wrapper.
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.LicenseGrantingManagement != null
                    && m_sharedservicesprovider.LicenseGrantingManagement.Connected)
                {
                    return m_sharedservicesprovider.LicenseGrantingManagement;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the TellMeWhenManagement object.
        /// </summary>
        public override Siemens.Symphonia.Services.TellMeWhenService.ITellMeWhenManagement TellMeWhenManagemnt
        {
            get
            {
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.TellMeWhenService != null && m_sharedservicesprovider.TellMeWhenService.IsConnected)
                {
                    return m_sharedservicesprovider.TellMeWhenService.TellMeWhenManagement;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the UserPreferencesManagement object.
        /// </summary>
        public override UserPreferencesManagement UserPreferencesManagement
        {
            get
            {
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.UserPreferencesService != null && m_sharedservicesprovider.UserPreferencesService.IsConnected)
                {
                    return m_sharedservicesprovider.UserPreferencesService.UserPreferencesManagement;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the IUserServiceManagement object.
        /// </summary>
        public override IUserServiceManagement UserManagement
        {
            get
            {
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.UserDeviceService != null && m_sharedservicesprovider.UserDeviceService.IsConnected)
                {
                    return m_sharedservicesprovider.UserDeviceService.UserServiceManagement;
                }

                return null;
            }
        }

        public override object SharedServices_EventBrokerService
        {
            get
            {
                if (m_sharedservicesprovider != null && m_sharedservicesprovider.EventBrokerService != null && m_sharedservicesprovider.EventBrokerService.IsConnected)
                {
                    return m_sharedservicesprovider.EventBrokerService;
                }

                return null;
            }
        }
        public override object SharedServices_UserPresenceService
        {
            get
            {
                // This getter returns the service object whether or not it is connected, unlike
                // the EventBroker variant above.
                return m_sharedservicesprovider.UserPresenceService;
            }
        }

        /// <summary>
        /// Gets the AppShareManagement object.
        /// </summary>
        public override IAppShareService AppShareService
        {
            get
            {
                // A process-wide instance. It does not depend on the provider or its connection
                // state.
                return Siemens.OptiClient.SharedServices.AppShareService.AppShareService.Instance;
            }
        }

        /// <summary>
        /// Gets the current users symphonia session logon parameter.
        /// </summary>
        public override LogonParameters SymphoniaServicesLogonParameter
        {
            get { return logonParameters; }
        }

        /// <summary>
        /// Gets the current PridaLor user.
        /// </summary>
        public override Siemens.OptiClient.Base.Contacts.Contact CurrentOscUser
        {
            get
            {
                if (m_sharedservicesprovider != null)
                {
                    // The user is resolved through the SymUserId held in the connection
                    // parameters. The result is null when the provider is missing or when no
                    // contact matches that id.
                    string sSymUserId = m_sharedservicesprovider.Parameters.Connection.SymUserId;
                    return m_sharedservicesprovider.GetContactBySymUserId(sSymUserId);
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the symphony user Id of the UC user who uses the given phone number.
        /// </summary>
        /// <param name="dialInfo">phone number.</param>
        /// <returns>The symphony user Id.</returns>
        public override string FindContactByNumber(string dialInfo)
        {
            // Returns null when ContactManagement is unavailable, when the search returns no
            // array, or when no match carries an identity.
            string userid = null;

            if (this.ContactManagement != null)
            {
                Siemens.Symphonia.Services.ContactWebService.PhoneDTO phone = new Siemens.Symphonia.Services.ContactWebService.PhoneDTO();
                phone.value = dialInfo;
                Siemens.Symphonia.Services.ContactWebService.BasicContactDTO[] Contact = this.ContactManagement.FindContactByNumber(phone);
                if (Contact != null)
                {
                    foreach (Siemens.Symphonia.Services.ContactWebService.BasicContactDTO o in Contact)
                    {
                        // When several contacts match the number, the first one with a non-empty
                        // identity wins, and the rest are ignored.
                        if (!string.IsNullOrEmpty(o.symIdentityOfContact))
                        {
                            // Lower-cased with the invariant culture, so callers can compare ids
                            // ordinally whatever the current culture is.
                            userid = o.symIdentityOfContact.ToLowerInvariant();
                            break;
                        }
                    }
                }
            }

            return userid;
        }

        /// <summary>
        /// Returns the users details from the database, found by the address.
        /// </summary>
        /// <param name="address">The address .</param>
        /// <returns>The user.</returns>
        public override IUser FindPridaLorUserByIdentifier(Address address)
        {
            IUser specificUser = null;
            string addressType = null;

            // The search uses the locally cached comm addresses, not a server query.
            Siemens.OptiClient.Base.CommAddrCollection commAddrColl = ContactManager.CommAddrs;

            // determine the value to search by
            switch (address.getAddressType())
            {
                case Address.AddressType.TEL:
                    addressType = CommAddrFormatTel;
                    break;

                case Address.AddressType.EMAIL:
                    addressType = CommAddrFormatEmail;
                    break;

                case Address.AddressType.XMPP:
                    addressType = CommAddrFormatXmpp;
                    break;

                // Any other address type leaves addressType null, so the method returns null
                // without searching.
                default:
                    log.Warn("Received an invalid address type to find an PridaLor user.");
                    break;
            }

            if (addressType != null)
            {

                Siemens.OptiClient.Base.CommAddr[] commAddrs = commAddrColl.GetItemsByInternationalId(address.getAddressName(), addressType);

                // A user is built only for exactly one match. With no match, or with several
                // ambiguous matches, the method returns null.
                if (commAddrs.Length == 1)
                {

                    // The user is built from all addresses of the matched contact, not only from
                    // the address that was searched for.
                    specificUser = createUserFromCommAddresses(commAddrs[0].Contact.CommAddrs);
                    log.Info("PridaLor User ID = " + commAddrs[0].Contact.CustomFields[symUserIdStr]);
                }
            }
            return specificUser;
        }

        /// <summary>
        /// Extracts the nessessary items to create a new user instance.
        /// </summary>
        /// <param name="commAddrs">The comm addresses.</param>
        /// <returns>A User instance.</returns>
        private IUser createUserFromCommAddresses(Siemens.OptiClient.Base.CommAddr[] commAddrs)
        {
            // When a contact has several addresses of one format, the last one in array order wins
            // because each one overwrites the one before. Telephone numbers count only with the
            // usage "phonebusiness1".
            IUser newUser = null;
            string SymUserID = null;
            string mediaPresenceString = null;
            string emailString=null;
            string mediaIMPPString = null;
            string phoneBusinessString = null;

            for (int i = 0; i < commAddrs.Length; i++)
            {
                Siemens.OptiClient.Base.CommAddr ca = commAddrs[i];

                switch (ca.Format)
                {
                    case CommAddrFormatTel:
                        if (ca.Usage == "phonebusiness1")
                        {
                            phoneBusinessString = ca.InternationalValue;
                            // The user id is taken from the owning contact of the business phone
                            // address. If there is no such address, it stays null.
                            SymUserID = ca.Contact.ToString();
                        }
                        break;

                    case CommAddrFormatEmail:
                        emailString = ca.InternationalValue;
                        break;

                    case CommAddrFormatXmpp:
                        mediaIMPPString = ca.InternationalValue;
                        break;

                    case CommAddrFormatMediaPresence:
                        mediaPresenceString = ca.InternationalValue;
                        break;
                }
            }
            // Both a media-presence address and a business phone are required. E-mail and XMPP may
            // be null in the created user.
            if (!(string.IsNullOrEmpty(mediaPresenceString)) && !(string.IsNullOrEmpty(phoneBusinessString)))
            {
                newUser = new IUser(SymUserID, mediaPresenceString, emailString, mediaIMPPString, phoneBusinessString);

            }

            return newUser;
        }

        #endregion

        /// <summary>
        /// Starts the ProfessionalService.
        /// </summary>
        private void Start()
        {
            // Runs on the delegate thread queued by m_provider_Connected.
            bool trace = log.DebugEnabled;
            if (trace) log.Debug("");

            try
            {
                // set the info item progress state.
                m_sharedservicesprovider.AddInfoItem(m_infoitemProfessionalService);

                // If an exception occurs before the state is set to Started, the service stays in
                // Starting, because both catch blocks only log.
                ServiceState = Plugin.States.Starting;

                // test loggon if not test logon already was successfull
                if (logonParameters != null)
                {
                    ServiceResultArgs res = new ServiceResultArgs(false);
                    // A failed test logon is not an error here. SymUserId stays as it was, and the
                    // state still moves to Started.
                    TestLogonResultArgs testLogonResult = Siemens.Symphonia.Services.Service.TestLogon(logonParameters);
                    if (testLogonResult.Successful)
                    {
                        logonParameters.SymUserId = testLogonResult.SymUserId;
                    }
                }

                ServiceState = Plugin.States.Started;
            }
            catch (ThreadAbortException)
            {
                log.Error("Thread Abort");
            }
            catch (Exception eException)
            {
                Siemens.Diagnostics.Failure.DoDevelopmentRequest(eException);
            }

            if (trace) log.Debug("exit");
        }

        /// <summary>
        /// Stops the ProfessionalService.
        /// </summary>
        private void Stop()
        {
            if (log.DebugEnabled)
                log.Debug("");
        }

        #region Events from the differnt class
        /// <summary>
        /// Handles the IndicationRemoved event of the IndicationsManager object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void IndicationsManager_IndicationRemoved(object sender, Siemens.OptiClient.Common.Indications.IndicationsManager.IndicationEventArgs e)
        {
        }

        /// <summary>
        /// Handles the IndicationAdded event of the IndicationsManager object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void IndicationsManager_IndicationAdded(object sender, Siemens.OptiClient.Common.Indications.IndicationsManager.IndicationEventArgs e)
        {

        }

        /// <summary>
        /// Handles the ComponentItemStateChanged event of the ComponentInfoManager object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ComponentInfoManager_ComponentItemStateChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles the ComponentItemCountChanged event of the ComponentInfoManager object.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void ComponentInfoManager_ComponentItemCountChanged(object sender, EventArgs e)
        {

        }
        #endregion

    }// class
}

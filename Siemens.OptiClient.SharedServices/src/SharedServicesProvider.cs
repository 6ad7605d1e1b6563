/*
 * Runs a set of shared server services as one plugin provider. The constructor checks the
 * connection settings and builds the event broker and the other services, most of them behind a
 * registry switch, and hooks power-mode and network-availability events. Start queues a task that
 * retries a test logon with randomized, growing delays; on success a dedicated thread opens the
 * event broker session and keeps polling while m_bKeepConnected is set. Stopp, SetDisconnected and
 * the power and network handlers move the state back to Disconnected, and m_iStartGeneration lets
 * a start task see that Stopp superseded it. It also resolves contacts by SymUserId and switches
 * the user to busy while voice calls are active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Xml.Serialization;

using Microsoft.VisualBasic.Devices;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Common.UserInfo;
using Siemens.OptiClient.Config;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.SharedServices.Options;
using Siemens.OptiClient.SharedServices.AppShareService;
using Siemens.OptiClient.SharedServices.ProfessionalService;
using Siemens.OptiClient.SharedServices.ConferenceService;
using Siemens.OptiClient.SharedServices.PresenceService;
using Siemens.OptiClient.SharedServices.JournalService;
using Siemens.OptiClient.SharedServices.RulesService;
using Siemens.OptiClient.SharedServices.CredentialsService;
using Siemens.OptiClient.SharedServices.MailboxService;
using Siemens.OptiClient.SharedServices.Params;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.PresenceService;
using Siemens.Runtime;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.Exceptions;

using Directory = Siemens.OptiClient.DirectoryService.Directory;
using PowerMode = Microsoft.Win32.PowerModes;

namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// The Parameter attribute pairs the provider with SharedServicesParameters, the settings type
    /// the constructor receives and the Parameters property returns.
    /// </summary>
    [Parameter( typeof( SharedServicesParameters ) ), SharedServicesProviderDescriptionAttribute]
    public class SharedServicesProvider : Provider
    {
        #region The static constants
        /// <summary>
        /// Each message is resolved once, when the type is initialized, through Lng.GetString from
        /// a section, a key and a default text; changing the key or section changes which
        /// translation is picked up.
        /// </summary>
        private static readonly String
            l_sErrorServiceCreationError = Lng.GetString( "Sharedservices", "errorServiceCreation.Text", "Die Diensterzeugung war fehlerhaft." );
        private static readonly String
            l_sErrorServiceStartError = Lng.GetString( "Sharedservices", "errorServiceStart.Text", "Die Verbindung zum System war fehlerhaft." );
        private static readonly String
            l_sErrorAdminSolution = Lng.GetString( "SharedServices", "errorAdminSolution.Solution", "Benachrichtigen Sie die Systemadministration." );
        private static readonly String
            l_sErrorParamServer = Lng.GetString( "SharedServices", "errorParamServer.Text", "Server" );
        private static readonly String
            l_sErrorParamPort = Lng.GetString( "SharedServices", "errorParamPort.Text", "Port" );
        private static readonly String
            l_sErrorParamUserId = Lng.GetString( "SharedServices", "errorParamUserId.Text", "Kennung" );
        private static readonly String
            l_sErrorParamPassword = Lng.GetString( "SharedServices", "errorParamPassword.Text", "Kennwort" );
        private static readonly String
            l_sErrorParamText = Lng.GetString( "SharedServices", "errorParam.Text", "Folgende Eingaben wurden in der Konfiguration nicht durchgeführt:" );
        private static readonly String
            l_sErrorParamSolution = Lng.GetString( "SharedServices", "errorParam.Solution", "Berichtigen Sie die Eingaben und starten das Programm neu." );
        private static readonly String
            l_sErrorLostServer = Lng.GetString( "SharedServices", "errorLostServer.Text", "Die Verbindung zum Server ist unterbrochen." );
        private static readonly String
            l_sErrorLostServerSolution = Lng.GetString( "SharedServices", "errorLostServer.Solution", "Überprüfen Sie die Netzwerkkonfiguration bzw. die Erreichbarkeit des Servers." );
        private static readonly String
            l_sTestLogonError = Lng.GetString( "SharedServices", "TestLogon.Error", "Logon to the server failed." );
        private static readonly String
            l_sTestLogonSolution = Lng.GetString( "SharedServices", "TestLogon.Solution", "Please check if the Logon service or the dependencies are available. - New attempt is started." );
        /// <summary>
        /// This pair is what SetDisconnected puts on the main status item whenever the provider
        /// drops to Disconnected.
        /// </summary>
        private static readonly String
            l_sServerConnectionError = Lng.GetString( "Service", "ServerConnectionError.Text", "The PridaLor server is not accessible." );
        private static readonly String
            l_sServerConnectionSolution = Lng.GetString( "Service", "ServerConnectionSolutionError.Text", "Please check your network / VPN configuration and check if the server and services are running - new attempt started." );
        private static readonly String
            l_sServer = Lng.GetString( "SharedServices", "Server", "Server" );
        private static readonly String
            l_sProtocol = Lng.GetString( "SharedServices", "Protocol", "over" );

        // Attention: The communication names and descriptions defined here must match the names / descriptions from the directory service (CommAddrAttribute),
        // so that the rules can process it properly.

        private static readonly String
            l_sDescriptionPhoneBusiness = Lng.GetString( "ContactService", "commAddrDescriptionBusiness.Text", "Business Phone" );
        /// <summary>
        /// Every description here is returned by GetCommunicationDescription for both spellings of
        /// its communication name, so a text change shows up for both.
        /// </summary>
        private static readonly String
            l_sDescriptionPhoneBusiness2 = Lng.GetString( "ContactService", "commAddrDescriptionBusiness2.Text", "Business Phone 2" );
        private static readonly String
            l_sDescriptionPhoneHome = Lng.GetString( "ContactService", "commAddrDescriptionHome.Text", "Home Phone" );
        private static readonly String
            l_sDescriptionPhoneMobile = Lng.GetString( "ContactService", "commAddrDescriptionMobile.Text", "Mobile Phone" );
        private static readonly String
            l_sDescriptionEmail1 = Lng.GetString( "ContactService", "commAddrDescriptionEmail.Text", "Email" );
        private static readonly String
            l_sDescriptionEmail2 = Lng.GetString( "ContactService", "commAddrDescriptionEmail2.Text", "Email 2" );
        private static readonly String
            l_sDescriptionSip = Lng.GetString( "ContactService", "commAddrDescriptionSip.Text", "Sip Address" );
        private static readonly String
            l_sDescriptionFax = Lng.GetString( "ContactService", "commAddrDescriptionFax.Text", "Fax" );
        /// <summary>
        /// Unlike the other descriptions, this one is reached only through the all-lower-case name
        /// "xmp"; there is no mixed-case twin in the switch below.
        /// </summary>
        private static readonly String
            l_sDescriptionXMP = Lng.GetString( "ContactService", "commAddrDescriptionXMP.Text", "Instant Message" );

        /// <summary>
        /// Mixed-case communication names matched by GetCommunicationDescription; the constants
        /// must stay distinct, because C# rejects duplicate case labels in one switch.
        /// </summary>
        internal const String
            _sPhoneBusiness = "Business";
        internal const String
            _sPhoneBusiness2 = "Business2";
        internal const String
            _sPhoneHome = "Home";
        internal const String
            _sPhoneMobile = "Mobile";
        internal const String
            _sEmail1 = "Email";
        internal const String
            _sEmail2 = "Email2";
        internal const String
            _sSip = "Sip";
        internal const String
            _sFax = "BusinessFax";
        internal const String
            _sXmp = "xmp";
        /// <summary>
        /// Lower-case spellings of the names above; GetCommunicationDescription matches exactly and
        /// is case-sensitive, so only these two spellings of each name are recognised, and
        /// "BUSINESS" would fall through to the empty default.
        /// </summary>
        internal const String
            _sPhoneBusinessLower = "business";
        internal const String
            _sPhoneBusiness2Lower = "business2";
        internal const String
            _sPhoneHomeLower = "home";
        internal const String
            _sPhoneMobileLower = "mobile";
        internal const String
            _sEmail1Lower = "email";
        internal const String
            _sEmail2Lower = "email2";
        internal const String
            _sSipLower = "sip";
        internal const String
            _sFaxLower = "businessfax";

        internal const string _IMADDRESS = "ImAddress";
        internal const string _NOTICE = "Notice";
        internal const string _APPSPECIFICPRESENCEINFO = "AppSpecificPresenceInfo";
        internal const string _PICTURE = "Picture";
        #endregion

        #region Members
        /// <summary>
        /// Set first in the constructor because CheckParameters reads it through the Parameters
        /// property; the password-change handler writes the new user id and encrypted password back
        /// into its Connection.
        /// </summary>
        private SharedServicesParameters m_param;
        /// <summary>
        /// Each service field stays null when its registry switch is not 1, when CheckParameters
        /// failed in the constructor, or when an exception stopped construction before reaching it;
        /// GetServices yields only non-null ones.
        /// </summary>
        private AddressTranslatorService m_serviceAddressTranslatorService;
        private UserDataService m_UserDataService;
        private DirectoryLookup m_DirectoryLookup;
        private JournalService.JournalService m_serviceJournal;
        private MailboxService.MailboxService m_serviceMailbox;
        private CredentialsService.CredentialsService m_serviceCredentials;
        private UserPresenceService m_serviceUserPresence;
        private UserStatusService m_serviceUserStatus;
        private RulesService.RulesService m_serviceRules;
        private MediaPresenceService m_serviceMediaPresence;
        private ConferenceService.ConferenceService m_serviceConference;
        private UserDeviceService m_serviceUserDevice;
        private PullEventsService m_PullEventsService;
        private TellMeWhenService m_serviceTellMeWhen;
        private ContactDirectoryService m_serviceContactDirectory;
        private UserPreferencesService m_serviceUserPreferences;
        private PresenceTargetService m_servicePresenceTarget;
        private ProfessionalService.ProfessionalService m_serviceProfessional;
        private InstantMessagingPresenceService m_serviceInstantMessaging;
        /// <summary>
        /// Built without a registry switch whenever the parameters pass; most other services
        /// receive it in their constructors, and StartProviderServices calls InitializeEventBroker
        /// on it as the actual connect step.
        /// </summary>
        private EventBrokerService m_serviceEventBroker;
        private bool m_bUseContactService;
        /// <summary>
        /// Milliseconds StartProviderServices waits before a reconnect attempt; within this class
        /// SetDisconnected only raises it, so after a 60000 ms power resume a later 10000 ms
        /// network loss still waits 60000 ms.
        /// </summary>
        private int m_iWaitingTime;
        /// <summary>
        /// Built in the constructor only after CheckParameters succeeds; the same object is handed
        /// to the license provider and the professional service and is updated in place on a
        /// password change.
        /// </summary>
        private LogonParameters m_LogonParameters;
        /// <summary>
        /// Replaced by each directory search and set by DirectoryService_SearchCompleted, which
        /// releases the waiting FindContactBySymUserIdByDirectory.
        /// </summary>
        private EventWaitHandle m_eventwaithandleThreadMain;
        /// <summary>
        /// Result slot shared by FindContactBySymUserId, FindContactBySymUserIdByDirectory and the
        /// search completion handler; the find methods use it while holding m_locker.
        /// </summary>
        private Contact m_contactFound;
        /// <summary>
        /// Start acts only when this is neither Connecting nor Connected; StartProviderServices
        /// sets Connected, Stopp and SetDisconnected set Disconnected.
        /// </summary>
        private States m_eProviderState;
        /// <summary>
        /// The single connect thread running StartProviderServices; StartProviderTask creates it
        /// only while this is null, and Stopp joins it and clears it so the next successful logon
        /// starts a fresh one.
        /// </summary>
        private Thread m_threadStartProvider;
        /// <summary>
        /// Thread running InitializeAfterPowerMode after a resume; the power handler starts a new
        /// one only when this is null or no longer alive.
        /// </summary>
        private Thread m_threadInitializeAfterPowerMode;
        /// <summary>
        /// True from a suspend notification until InitializeAfterPowerMode finishes; network
        /// availability events are ignored while it is set.
        /// </summary>
        private bool m_bIsSuspended;
        /// <summary>
        /// Start passes the current value to StartProviderTask, and Stopp increments it; the task
        /// compares its captured copy with this field and quits once they differ.
        /// </summary>
        private volatile int m_iStartGeneration;
        /// <summary>
        /// Incremented for each directory search; the completion handler drops results carrying any
        /// other id.
        /// </summary>
        private volatile int m_iSearchId;

        /// <summary>
        /// Exposes m_bIsSuspended, so callers see true between a suspend notification and the end
        /// of the post-resume initialization.
        /// </summary>
        public bool IsSuspended
        {
            get
            {
                return m_bIsSuspended;
            }
        }

        /// <summary>
        /// Volatile because loops on the connect thread read it while Stopp clears it from another
        /// thread; StartProviderTask sets it back to true after a successful logon.
        /// </summary>
        private volatile bool m_bKeepConnected = true;
        /// <summary>
        /// The provider's main status entry; it is added in the constructor and re-added by
        /// SetDisconnected after InfoItems is cleared.
        /// </summary>
        private InfoItem m_infoitemMain = new InfoItem( "SharedServicesProvider", ComponentStates.Normal, "", "" );
        /// <summary>
        /// Cache from SymUserId to contact filled by GetContactBySymUserId; additions happen under
        /// a lock on the dictionary itself.
        /// </summary>
        private Dictionary<string, Contact> m_dictionarySymContacts = new Dictionary<string, Contact>();
        /// <summary>
        /// Serializes FindContactBySymUserId so that only one search at a time uses m_contactFound
        /// and m_eventwaithandleThreadMain.
        /// </summary>
        private object m_locker = new object();
        /// <summary>
        /// Initialized here, so MyOwn does not return null unless this field is reassigned.
        /// </summary>
        private Contact m_contactMyOwn = new Contact();
        /// <summary>
        /// Guids of the voice connections counted for the busy status; it is locked on itself by
        /// both connection handlers.
        /// </summary>
        private readonly List<Guid> m_callConnectionList = new List<Guid>();
        #endregion

        #region LoginException
        /// <summary>
        /// Thrown by ExecuteHttpWebRequest when the server answers a failed request with a body;
        /// that body is carried in LoginError.
        /// </summary>
        internal class LoginException : Exception
        {
            private String m_sLoginError;

            /// <summary>
            /// The base constructor is called without a message, so the server's answer is
            /// reachable only through LoginError, not through Message.
            /// </summary>
            public LoginException( String loginError ) : base()
            {
                this.m_sLoginError = loginError;
            }

            public String LoginError
            {
                get
                {
                    return m_sLoginError;
                }
            }
        }
        #endregion

        #region Constructor/Destructor
        public SharedServicesProvider( SharedServicesParameters param ) : base( param )
        {
            // Records which service is being built, so the catch block can name it in the report;
            // it stays empty until the event broker step.
            String sServiceName = "";

            try
            {
                if( TraceActive )
                {
                    TWE( "SharedServicesProvider.Constructor", null );
                }

                SystemInfo3.LogMemoryUsage( "SharedServicesProvider constructor" );

                m_param = param;

                // Added before the parameter check, so the error CheckParameters writes to
                // m_infoitemMain is visible even when the constructor returns early.
                AddInfoItem( m_infoitemMain );

                // Both event hooks are set before the parameter check, so they are active even for
                // a provider whose settings are incomplete.
                Siemens.Runtime.PowerEvents.PowerModeChanged += PowerEvents_PowerModeChanged;

                Network networkChange = new Network();
                networkChange.NetworkAvailabilityChanged += Network_NetworkAvailabilityChanged;

                // On failure the constructor returns with m_LogonParameters and every service
                // still null and AppShareService not initialized; the status item keeps the error
                // CheckParameters set, because the switch back to Normal further down is skipped.
                if( !CheckParameters() )
                {
                    if( TraceActive )
                    {
                        TWL( "SharedServicesProvider.Constructor", "Parameters wrong" );
                    }

                    return;
                }

                // The password is copied in its decrypted form from PasswordDecrypt, whereas
                // m_param keeps the encrypted form.
                m_LogonParameters = new LogonParameters();
                m_LogonParameters.UserId = m_param.Connection.Userid;
                m_LogonParameters.Password = m_param.Connection.PasswordDecrypt;
                m_LogonParameters.Server = m_param.Connection.Server;
                m_LogonParameters.Port = m_param.Connection.Port;
                m_LogonParameters.UseHttps = m_param.Connection.UseHttps;
                m_LogonParameters.UseStandardProxy = m_param.Connection.UseStandardProxy;
                m_LogonParameters.SingleSignOn = m_param.Connection.SingleSignOn;
                m_LogonParameters.UserId = m_param.Connection.Userid;
                m_LogonParameters.UseWinAuth = m_param.Connection.WinAuth;

                // This switch defaults to 0, so the BCom step runs only when the registry value is
                // explicitly 1.
                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.BComServiceProvider", 0 ) == 1 )
                {
                    InitBComServiceProvider();

                    SystemInfo3.LogMemoryUsage( "InitBComServiceProvider" );
                }

                // The license provider receives the same LogonParameters object, so later in-place
                // changes to user id and password also reach it.
                InitLicenseServiceProvider( m_LogonParameters );

                // EventBroker
                sServiceName = "EventBrokerService";
                // Construction order matters: services that take another service in their
                // constructor receive whatever the field holds at that moment, so a dependency
                // built later would be passed as null.
                m_serviceEventBroker = new EventBrokerService( this );

                SystemInfo3.LogMemoryUsage( "EventBrokerService created" );

                // UserDevice
                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.UserDeviceService", 1 ) == 1 )
                {
                    sServiceName = "UserDeviceService";
                    // For this and most later switches the default is 1, so the service is built
                    // unless the registry value is set to something other than 1.
                    m_serviceUserDevice = new UserDeviceService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "UserDeviceService created" );
                }

                // UserStatus
                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.UserStatusService", 1 ) == 1 )
                {
                    sServiceName = "UserStatusService";
                    m_serviceUserStatus = new UserStatusService( this );
                    // The handler unsubscribes itself on its first call, so the busy-when-in-call
                    // setup happens once per provider.
                    m_serviceUserStatus.Connected += ServiceUserStatus_Connected;

                    SystemInfo3.LogMemoryUsage( "UserStatusService created" );
                }

                // Address Translator
                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.AddressTranslatorService", 1 ) == 1 )
                {
                    sServiceName = "AddressTranslatorService";
                    m_serviceAddressTranslatorService = new AddressTranslatorService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "AddressTranslatorService created" );
                }

                // ContactDirectory
                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.ContactDirectoryService", 1 ) == 1 )
                {
                    sServiceName = "ContactDirectoryService";
                    m_serviceContactDirectory = new ContactDirectoryService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "ContactDirectoryService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.ConferenceService", 1 ) == 1 )
                {
                    sServiceName = "ConferenceService";
                    // The contact directory may be null here when its switch is off; the
                    // conference service receives it as it is.
                    m_serviceConference = new ConferenceService.ConferenceService( this, m_serviceEventBroker, m_serviceContactDirectory );

                    SystemInfo3.LogMemoryUsage( "ConferenceService created" );
                }

                // Presence
                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.UserPresenceService", 1 ) == 1 )
                {
                    sServiceName = "UserPresenceService";
                    m_serviceUserPresence = new UserPresenceService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "UserPresenceService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.MediaPresenceService", 1 ) == 1 )
                {
                    sServiceName = "MediaPresenceService";
                    m_serviceMediaPresence = new MediaPresenceService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "MediaPresenceService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.MediaPresenceService", 0 ) == 1 )
                {
                    sServiceName = "InstantMessagingPresenceService";
                    // The switch above reads the MediaPresenceService key with default 0, so this
                    // service exists only when that key is explicitly 1, in which case the media
                    // presence service exists too.
                    m_serviceInstantMessaging = new InstantMessagingPresenceService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "InstantMessagingPresenceService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.JournalService", 1 ) == 1 )
                {
                    sServiceName = "JournalService";
                    // Like the conference service, the journal service receives the contact
                    // directory field as it stands, possibly null.
                    m_serviceJournal = new JournalService.JournalService( this, m_serviceEventBroker, m_serviceContactDirectory );

                    SystemInfo3.LogMemoryUsage( "JournalService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.DirectoryLookup", 0 ) == 1 )
                {
                    sServiceName = "DirectoryLookup";
                    // This switch defaults to 0, so the lookup object exists only when the
                    // registry value is 1; it is not among the services GetServices yields.
                    m_DirectoryLookup = new DirectoryLookup();

                    SystemInfo3.LogMemoryUsage( "DirectoryLookup created" );
                }

                // PullEvents
                sServiceName = "PullEventsService";
                // Built without a registry switch, but not among the services GetServices yields.
                m_PullEventsService = new PullEventsService( this, m_serviceEventBroker );

                SystemInfo3.LogMemoryUsage( "PullEventsService created" );

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.UserPreferecesService", 1 ) == 1 )
                {
                    // UserPreferences
                    sServiceName = "UserPreferencesService";
                    m_serviceUserPreferences = new UserPreferencesService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "UserPreferencesService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.CredentialsService", 1 ) == 1 )
                {
                    // Credentials
                    sServiceName = "CredentialsService";
                    m_serviceCredentials = new CredentialsService.CredentialsService( this );

                    SystemInfo3.LogMemoryUsage( "CredentialsService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.RulesService", 1 ) == 1 )
                {
                    // Rules
                    sServiceName = "RulesService";
                    m_serviceRules = new RulesService.RulesService( this, m_serviceEventBroker );

                    SystemInfo3.LogMemoryUsage( "RulesService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.PresenceTargetService", 1 ) == 1 )
                {
                    // PresenceTarget
                    sServiceName = "PresenceTargetService";
                    // Receives m_serviceUserStatus, which is null when the UserStatusService
                    // switch is off.
                    m_servicePresenceTarget = new PresenceTargetService( this, m_serviceUserStatus );

                    SystemInfo3.LogMemoryUsage( "PresenceTargetService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.ProfessionalService", 1 ) == 1 )
                {
                    // Professional
                    sServiceName = "ProfessionalService";
                    // Receives the shared LogonParameters object; the TellMeWhen service below in
                    // turn receives this service, possibly null.
                    m_serviceProfessional = new ProfessionalService.ProfessionalService( this, m_LogonParameters );

                    SystemInfo3.LogMemoryUsage( "ProfessionalService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.TellMeWhenService", 1 ) == 1 )
                {
                    // TellMeWhen
                    sServiceName = "TellMeWhenService";
                    m_serviceTellMeWhen = new TellMeWhenService( this, m_serviceEventBroker, m_serviceProfessional );

                    SystemInfo3.LogMemoryUsage( "TellMeWhenService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.UserDataService", 1 ) == 1 )
                {
                    // UserData
                    sServiceName = "UserDataService";
                    // Receives the presence and preferences services as they stand, either of
                    // which may be null.
                    m_UserDataService = new UserDataService( this, m_serviceUserPresence, m_serviceUserPreferences );

                    SystemInfo3.LogMemoryUsage( "UserDataService created" );
                }

                if( Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.MailboxService", 1 ) == 1 )
                {
                    // Mailbox
                    sServiceName = "MailboxService";
                    m_serviceMailbox = new MailboxService.MailboxService( this );

                    SystemInfo3.LogMemoryUsage( "MailboxService created" );
                }

                // AppShareService is a singleton initialized with the same parameters; it is
                // reached only when every earlier step succeeded.
                AppShareService.AppShareService.Instance.Init( param, true );

                // Reached only when all steps above ran without an exception.
                m_infoitemMain.ChangeTo( ComponentStates.Normal );
            }
            catch( Exception eX )
            {
                // Services built before the failure remain in their fields and later ones stay
                // null; GetServices still yields the ones that exist.
                if( sServiceName == "" )
                {
                    Failure.DoDevelopmentRequest( eX, "Exception in SharedServicesProvider.Constructor before Service creation" );
                }
                else
                {
                    Failure.DoDevelopmentRequest( eX, "Exception during " + sServiceName + " creation" );
                }

                m_infoitemMain.ChangeTo( ComponentStates.Error, l_sErrorServiceCreationError, l_sErrorAdminSolution );
            }
            // Reached after success or after a caught exception, but not after the early return
            // for wrong parameters.
            SystemInfo3.LogMemoryUsage( "SharedServicesProvider constructor finished" );

            if( TraceActive )
            {
                TWL( "SharedServicesProvider.Constructor", null );
            }
        }

        #region Service events
        /// <summary>
        /// Runs when the user status service first reports a connection and decides whether calls
        /// should switch the user to busy.
        /// </summary>
        private void ServiceUserStatus_Connected( Object sender, EventArgs e )
        {
            // remove registered event
            m_serviceUserStatus.Connected -= ServiceUserStatus_Connected;

            int iChangeToBusyWhenInCall = Siemens.OptiClient.Runtime.Registry.ReadInt32( "SharedServicesProvider.ChangeToBusyWhenInCall", 0 );
            // && binds tighter than ||, so the test is value 1, or value -1 together with a
            // non-Standard deployment; with the default 0 neither holds and no connection handlers
            // are added.
            if( iChangeToBusyWhenInCall == 1 || iChangeToBusyWhenInCall == -1 && m_serviceUserStatus.DeploymentMode != Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode.Standard )
            {
                Siemens.OptiClient.Base.ConnectionManager.ConnectionAdded += new ConnectionEventHandler( ConnectionManager_ConnectionAdded );
                Siemens.OptiClient.Base.ConnectionManager.ConnectionRemoved += new ConnectionEventHandler( ConnectionManager_ConnectionRemoved );
            }
        }

        /// <summary>
        /// Counts only voice connections that are not disconnected and offer no "TeamPickUp"
        /// command; a guid already in the list is not counted twice.
        /// </summary>
        private void ConnectionManager_ConnectionAdded( object sender, ConnectionEventArgs e )
        {
            if( e.Connection != null && ( e.Connection.MediaType & MediaTypes.Voice ) == MediaTypes.Voice && e.Connection.State != ConnectionState.Disconnected )
            {
                if( !e.Connection.CommandManager.ContainsKey( "TeamPickUp" ) )
                {
                    lock( m_callConnectionList )
                    {
                        if( !m_callConnectionList.Contains( e.Connection.Guid ) )
                        {
                            m_callConnectionList.Add( e.Connection.Guid );
                            // Only the change from zero to one active call switches to busy; with
                            // two parallel calls the second just raises the count to 2.
                            if( m_callConnectionList.Count == 1 )
                            {
                                m_serviceUserStatus.SwitchToBusyStatus();
                                if( TraceActive )
                                {
                                    TW( "SharedServicesProvider.ConnectionManager_ConnectionAdded - SwitchToBusyStatus" );
                                }
                            }
                            if( TraceActive )
                            {
                                TW( "SharedServicesProvider.ConnectionManager_ConnectionAdded - Connection count: " + m_callConnectionList.Count.ToString() );
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Media type is not re-checked here; only guids added by ConnectionManager_ConnectionAdded
        /// are in the list, so other connections are ignored.
        /// </summary>
        private void ConnectionManager_ConnectionRemoved( object sender, ConnectionEventArgs e )
        {
            if( e.Connection != null )
            {
                lock( m_callConnectionList )
                {
                    if( m_callConnectionList.Contains( e.Connection.Guid ) )
                    {
                        m_callConnectionList.Remove( e.Connection.Guid );
                        // Only the last remaining call switches back; ending one of two calls
                        // leaves the busy status and a count of 1.
                        if( m_callConnectionList.Count == 0 )
                        {
                            m_serviceUserStatus.SwitchBackFromBusyStatus();
                            if( TraceActive )
                            {
                                TW( "SharedServicesProvider.ConnectionManager_ConnectionRemoved - SwitchBackFromBusyStatus" );
                            }
                        }
                        if( TraceActive )
                        {
                            TW( "SharedServicesProvider.ConnectionManager_ConnectionRemoved - Connection count: " + m_callConnectionList.Count.ToString() );
                        }
                    }
                }

            }
        }
        #endregion Service events
        #endregion

        #region Private Methods

        #region InitBComServiceProvider
        private void InitBComServiceProvider()
        {
            if( TraceActive )
            {
                TWE( "InitBComServiceProvider", "" );
            }

            if( TraceActive )
            {
                TWL( "InitBComServiceProvider", null );
            }
        }
        #endregion

        #region InitLicenseServiceProvider
        /// <summary>
        /// The logon parameters go to the static LicenseServiceProvider; a failure is reported
        /// through Failure.DoException and does not stop the constructor.
        /// </summary>
        private void InitLicenseServiceProvider( LogonParameters parameters )
        {
            if( TraceActive )
            {
                TWE( "InitLicenseServiceProvider", "" );
            }

            try
            {
                LicenseServiceProvider.LogonParameters = parameters;
            }
            catch( Exception eX )
            {
                Failure.DoException( eX );
            }
            if( TraceActive )
            {
                TWL( "InitLicenseServiceProvider", null );
            }
        }
        #endregion

        #region PowerEvents_PowerModeChanged
        /// <summary>
        /// Suspend marks the provider suspended and prepares presence handling; resume starts
        /// InitializeAfterPowerMode on its own thread, which reconnects after a delay.
        /// </summary>
        private void PowerEvents_PowerModeChanged( Microsoft.Win32.PowerModeChangedEventArgs e )
        {
            if( TraceActive )
            {
                TWE( "***** PowerEvents_PowerModeChanged", "PowerMode = " + e.Mode.ToString() );
            }

            switch( e.Mode )
            {
            case PowerMode.Suspend:
                if( TraceActive )
                {
                    TW( "PowerEvents_PowerModeChanged - system is going to the suspend mode" );
                }
                m_bIsSuspended = true;
                // SyncLyncStatus takes precedence: when it is set, only a flag for after the
                // resume is raised and SetAwayWhenHibernate is not acted on.
                if( m_serviceUserStatus != null && m_serviceUserStatus.SyncLyncStatus )
                    m_serviceUserStatus.SyncLyncStatusAfterResume = true;
                else if( m_serviceUserStatus != null && m_serviceUserStatus.SetAwayWhenHibernate )
                {
                    // WindowsSessionLocked runs on its own STA background thread, so this power
                    // callback returns without waiting for it.
                    Thread thread = new Thread( WindowsSessionLocked );
                    thread.Name = "WindowsSessionLocked";
                    thread.IsBackground = true;
                    thread.SetApartmentState( ApartmentState.STA );
                    thread.Start();
                }
                // stop != running thread
                if( m_threadInitializeAfterPowerMode != null && m_threadInitializeAfterPowerMode.ThreadState == ThreadState.Running )
                {
                    m_threadInitializeAfterPowerMode.Abort();
                }
                break;
            case PowerMode.Resume:
                if( TraceActive )
                {
                    TW( "PowerEvents_PowerModeChanged - system is resuming from the suspend mode" );
                }
                // start only if not running
                if( m_threadInitializeAfterPowerMode == null || !m_threadInitializeAfterPowerMode.IsAlive )
                {
                    m_threadInitializeAfterPowerMode = new Thread( InitializeAfterPowerMode );
                    m_threadInitializeAfterPowerMode.Name = "InitializeAfterPowerMode";
                    m_threadInitializeAfterPowerMode.IsBackground = true;
                    m_threadInitializeAfterPowerMode.SetApartmentState( ApartmentState.STA );
                    m_threadInitializeAfterPowerMode.Start();
                }
                else
                {
                    if( TraceActive )
                    {
                        TW( "PowerEvents_PowerModeChanged - skipping InitializeAfterPowerMode as there is already a thread running" );
                    }
                }
                break;
            }
            if( TraceActive )
            {
                TWL( "***** PowerEvents_PowerModeChanged", null );
            }
        }

        [STAThread]
        private void WindowsSessionLocked()
        {
            if( TraceActive )
            {
                TWE( "WindowsSessionLocked", null );
            }

            // SyncLyncStatus is read again when the thread runs, so the lock call is skipped if it
            // has been set in the meantime.
            if( !m_serviceUserStatus.SyncLyncStatus )
            {
                m_serviceUserStatus.WindowsSessionLocked();
            }
            if( TraceActive )
            {
                TWL( "WindowsSessionLocked", null );
            }
        }

        /// <summary>
        /// Runs after a resume: blocks new logins, drops cached authentications, marks the provider
        /// disconnected with at least 60000 ms reconnect wait, then allows logins again and
        /// restores the session state.
        /// </summary>
        [STAThread]
        private void InitializeAfterPowerMode()
        {
            if( TraceActive )
            {
                TWE( "InitializeAfterPowerMode", null );
            }

            // set not allow login on Symphonia - prevents connect errors if Provider is failed
            Service.NewLoginAllowed = false;
            Service.ClearDictionaryAuthentication();
            // Raising the wait to 60000 ms means the connect thread waits about a minute before
            // calling InitializeEventBroker again; if the provider is already Disconnected,
            // SetDisconnected returns without raising it.
            SetDisconnected( 60000 );

            if( TraceActive )
            {
                TW( "InitializeAfterPowerMode - allow new login on Symphonia Services" );
            }
            // Logins are allowed again at once; the actual reconnect is still delayed by the
            // connect thread's m_iWaitingTime.
            Service.NewLoginAllowed = true;
            if( m_serviceUserStatus != null && m_serviceUserStatus.SetAwayWhenHibernate && !m_serviceUserStatus.SyncLyncStatus )
            {
                m_serviceUserStatus.WindowsSessionUnlocked();
            }
            // Cleared last, so network availability events arriving during the resume are ignored
            // until this point.
            m_bIsSuspended = false;

            if( TraceActive )
            {
                TWL( "InitializeAfterPowerMode", null );
            }
        }

        /// <summary>
        /// Losing the network marks the provider disconnected; regaining it only allows new logins,
        /// and the connect thread performs the reconnect on its next pass.
        /// </summary>
        private void Network_NetworkAvailabilityChanged( object sender, NetworkAvailableEventArgs e )
        {
            if( m_bIsSuspended )
            {
                if( TraceActive )
                {
                    TW( "***** NetworkAvailabilityChanged - ignoring as the system is suspended" );
                }
                return;
            }
            if( TraceActive )
            {
                TWE( "***** NetworkAvailabilityChanged", "IsNetworkAvailable = " + e.IsNetworkAvailable.ToString() );
            }
            if( !e.IsNetworkAvailable )
            {
                // The solution text joins the server-reachability hint and the retry hint with one
                // space.
                m_infoitemMain.ChangeTo( ComponentStates.Error, l_sErrorLostServer, l_sErrorLostServerSolution + " " + l_sTestLogonSolution );

                // Raises the reconnect wait to at least 10000 ms; a larger value left from a
                // resume is kept.
                SetDisconnected( 10000 );
            }
            else
            {
                if( TraceActive )
                {
                    TW( "Network_NetworkAvailabilityChanged - allow new login on Symphonia Services" );
                }
                Service.NewLoginAllowed = true;
            }
            if( TraceActive )
            {
                TWL( "***** NetworkAvailabilityChanged", null );
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Handled on a background thread; stores the new credentials and restarts the provider so
        /// the next test logon uses them.
        /// </summary>
        [EventSubscription( "sharedservices://Provider/Restart", ThreadOption.BackgroundThread )]
        public void onSharedServicesProviderPasswordChanged( object sender, EventArgs e )
        {
            ChangePasswordEventArgs args = e as ChangePasswordEventArgs;

            m_param.Connection.Userid = args.User;
            // The password is stored in the same encrypted, base64 form as in UpdateUCPassword,
            // while the logon parameters receive the decrypted form read back through
            // PasswordDecrypt.
            m_param.Connection.Password = Siemens.Runtime.Convert.ToBase64( StringCipher.Encrypt( args.Password ) );

            m_LogonParameters.UserId = m_param.Connection.Userid;
            m_LogonParameters.Password = m_param.Connection.PasswordDecrypt;

            // Stopp bumps the start generation, so a logon task still running from an earlier
            // Start quits before Start queues the new one.
            Stopp();
            Start();
        }
        #region Start
        /// <summary>
        /// Ignores the call while a connect is already in progress or established; otherwise it
        /// marks the provider Connecting and queues the logon task on the thread pool.
        /// </summary>
        public override void Start()
        {
            if( TraceActive )
            {
                TWE( "Start", "ProviderState = " + m_eProviderState.ToString() );
            }
            if( m_eProviderState == States.Connecting || m_eProviderState == States.Connected )
            {
                if( TraceActive )
                {
                    TW( "Provider state is " + m_eProviderState.ToString() );
                }
            }
            else
            {
                m_eProviderState = States.Connecting;
                if( TraceActive )
                {
                    TW( "set provider state to Connecting" );
                }
                if( m_serviceJournal != null )
                {
                    m_serviceJournal.Init();
                }
                // The generation is captured now, so a Stopp between queuing and execution already
                // makes the task obsolete.
                System.Threading.ThreadPool.QueueUserWorkItem( StartProviderTask, m_iStartGeneration );
            }
            if( TraceActive )
            {
                TWL( "Start", null );
            }
        }

        /// <summary>
        /// Retries a test logon until it succeeds, fails with a configuration error, or the
        /// generation changes; on success it starts the connect thread.
        /// </summary>
        private void StartProviderTask( object o )
        {
            try
            {
                if( TraceActive )
                {
                    TWE( "StartProviderTask", null );
                }
                int iGeneration = (int)o;
                // With incomplete settings base.Start is still called, so the base provider starts
                // without any logon; the error item set by CheckParameters explains why.
                if( !CheckParameters() )
                {
                    base.Start();
                    if( TraceActive )
                    {
                        TWL( "StartProviderTask", "Parameters wrong" );
                    }
                    return;
                }

                // iDelayTime steigert sich von 3000 ms auf max. 1 min.
                int iCount = 1;
                int iDelayTime = 3000;
                int iMaxDelayTime = 1 * 60 * 1000;// max. 1 Minute Wartezeit
                // Randomizes each delay so that many clients do not retry at the same moment.
                Random rnd = new Random();

                TestLogonResultArgs testLogonResultArgs;
                // The loop ends only on success, on a configuration error or after Stopp, so this
                // task can run for as long as the server stays unreachable.
                do
                {
                    // Waits in 100 ms steps while the server reports overload; a Stopp ends the
                    // wait, and the generation check after TestLogon then leaves the task.
                    while( Service.IsServerOverloaded && iGeneration == m_iStartGeneration )
                    {
                        System.Threading.Thread.Sleep( 100 );
                    }

                    testLogonResultArgs = Service.TestLogon( m_LogonParameters );
                    // A Stopp during TestLogon makes the task return without touching the status
                    // item, the parameters or base.Start.
                    if( iGeneration != m_iStartGeneration )
                    {
                        return;
                    }
                    if( testLogonResultArgs.Successful )
                    {
                        m_infoitemMain.ChangeTo( ComponentStates.Normal, "", "" );

                        // The SymUserId returned by the successful logon is stored in the
                        // connection parameters.
                        m_param.Connection.SymUserId = testLogonResultArgs.SymUserId;

                        // Re-enabled because an earlier Stopp cleared it, which would otherwise
                        // end the connect thread's loop at once.
                        m_bKeepConnected = true;

                        // No new connect thread is created while the field still holds one; Stopp
                        // sets it to null.
                        if( m_threadStartProvider == null )
                        {
                            m_threadStartProvider = new Thread( StartProviderServices );
                            m_threadStartProvider.Priority = ThreadPriority.BelowNormal;
                            m_threadStartProvider.Name = "StartConnectThread";
                            m_threadStartProvider.IsBackground = true;
                            m_threadStartProvider.Start();
                        }
                        break;
                    }
                    else
                    {
                        if( testLogonResultArgs.Exception is SymphoniaLogonConfigurationException )
                        {
                            SymphoniaLogonConfigurationException ex = testLogonResultArgs.Exception as SymphoniaLogonConfigurationException;
                            if( ex != null )
                            {
                                m_infoitemMain.ChangeTo( ComponentStates.Error, ex.ProblemText, ex.SolutionText );
                            }
                            else
                            {
                                m_infoitemMain.ChangeTo( ComponentStates.Error, testLogonResultArgs.ProblemText, testLogonResultArgs.SolutionText );
                            }
                            
                            // A configuration error ends the retries, but base.Start is still
                            // called, as in the wrong-parameter case.
                            base.Start();
                            break; // misconfigured, stop trying to re-logon
                        }
                        else if( testLogonResultArgs.Exception != null && testLogonResultArgs.Exception is SymphoniaException && ( (SymphoniaException)testLogonResultArgs.Exception ).ErrorType == SymphoniaException.ErrorTypes.SubscriptionLost )
                        {
                            m_infoitemMain.ChangeTo( ComponentStates.Error, testLogonResultArgs.ProblemText, testLogonResultArgs.SolutionText );
                        }
                        else
                        {
                            m_infoitemMain.ChangeTo( ComponentStates.Error, testLogonResultArgs.ProblemText, testLogonResultArgs.SolutionText );
                        }

                        // iCount is used before being incremented and NextDouble lies in [0, 1):
                        // the first retry waits under 3000 ms, the second under 6000 ms, the
                        // twentieth under 60000 ms; from the twenty-first on, the product can
                        // exceed the cap and is cut to 60000.
                        int iDelayTime_effective = (int)( iCount++ * iDelayTime * rnd.NextDouble() );

                        if( iDelayTime_effective > iMaxDelayTime )
                        {
                            iDelayTime_effective = iMaxDelayTime;
                        }

                        if( TraceActive )
                        {
                            TW( "delayTime for TestLogon (ms) = " + iDelayTime_effective.ToString() );
                        }

                        // Sleeping in 100 ms slices lets a Stopp end the wait within about 100 ms;
                        // the remainder below 100 is dropped, so 2550 ms becomes 25 slices, 2500
                        // ms.
                        int i = iDelayTime_effective / 100;
                        for( int i2 = 0; i2 < i && iGeneration == m_iStartGeneration; i2++ )
                        {
                            System.Threading.Thread.Sleep( 100 );
                        }
                    }
                }
                while( !testLogonResultArgs.Successful );

                // True only after the loop broke on success; the configuration-error path called
                // base.Start itself and leaves with Successful false.
                if( testLogonResultArgs.Successful )
                {
                    base.Start();
                }
                if( TraceActive )
                {
                    TWL( "StartProviderTask", null );
                }
            }
            catch( Exception eX )
            {
                // After an exception the state stays Connecting, so later Start calls are ignored
                // until Stopp or SetDisconnected changes it.
                Failure.DoException( eX );
            }
        }

        #region CheckParameters()
        /// <summary>
        /// Test, if the necessary parameters are present.
        /// </summary>
        /// <returns>True - the parameters are available.
        /// False - an error occurs. See the informationScreen.</returns>
        private bool CheckParameters()
        {
            if( TraceActive )
            {
                TWE( "CheckParameters", null );
            }

            bool bResult = true;

            // Each missing entry is appended with a leading ", " and the first two characters are
            // cut later: server and port missing give ", Server, Port", shown as "Server, Port".
            string sError = "";

            if( String.IsNullOrEmpty( Parameters.Connection.Server.Trim() ) )
            {
                sError = sError + ", " + l_sErrorParamServer;
                if( TraceActive )
                {
                    TW( "No Server configured" );
                }
            }

            // A port of 0 counts as not configured.
            if( Parameters.Connection.Port == 0 )
            {
                sError = sError + ", " + l_sErrorParamPort;
                if( TraceActive )
                {
                    TW( "No Port configured" );
                }
            }

            // With single sign-on, user id and password are not required and are not checked.
            if( !Parameters.Connection.SingleSignOn )
            {
                if( String.IsNullOrEmpty( Parameters.Connection.Userid.Trim() ) )
                {
                    sError = sError + ", " + l_sErrorParamUserId;
                    if( TraceActive )
                    {
                        TW( "No UserId configured" );
                    }
                }
                if( String.IsNullOrEmpty( Parameters.Connection.PasswordDecrypt.Trim() ) )
                {
                    sError = sError + ", " + l_sErrorParamPassword;
                    if( TraceActive )
                    {
                        TW( "No Password configured" );
                    }
                }
            }

            if( sError.Length > 0 )
            {
                // delete ","
                sError = sError.Remove( 0, 2 );

                // The problem text is the header line, a line break, then the comma-separated list
                // of missing entries.
                String sProblemText = l_sErrorParamText + Environment.NewLine + sError;

                m_infoitemMain.ChangeTo( ComponentStates.Error, sProblemText, l_sErrorParamSolution );
                bResult = false;
            }

            if( TraceActive )
            {
                TWL( "CheckParameters", bResult );
            }
            return bResult;
        }
        #endregion

        /// <summary>
        /// Keeps the connection alive while m_bKeepConnected is set: when not connected it waits
        /// m_iWaitingTime, allows logins and initializes the event broker, then pauses about 3 s
        /// before checking again. A ThreadAbortException from Stopp is caught without a report; the
        /// runtime re-raises it at the end of the catch, so the thread still ends.
        /// </summary>
        private void StartProviderServices()
        {
            try
            {
                if( TraceActive )
                {
                    TWE( "StartProviderServices", null );
                }

                while( m_bKeepConnected )
                {
                    if( !base.IsConnected )
                    {
                        StringBuilder sbText = new StringBuilder( "StartProviderServices - waiting for startup the services in ms: " );
                        sbText.Append( m_iWaitingTime.ToString() );
                        if( TraceActive )
                        {
                            TW( sbText.ToString() );
                        }
                        // m_iWaitingTime is 0 until SetDisconnected raises it, so the first
                        // connect attempt starts without delay.
                        int i = m_iWaitingTime / 100;
                        for( int i2 = 0; i2 < i && m_bKeepConnected; i2++ )
                        {
                            System.Threading.Thread.Sleep( 100 );
                        }
                        Service.NewLoginAllowed = true;
                        if( TraceActive )
                        {
                            TW( "StartProviderServices - connect to the server startetd" );
                        }

                        // createEventBrokerSession
                        ServiceResultArgs result = m_serviceEventBroker.InitializeEventBroker();

                        if( result.Successful )
                        {
                            if( TraceActive )
                            {
                                TW( "StartProviderServices - connect to the server successful" );
                            }

                            // From here ProviderConnected reports true and the state is Connected,
                            // so Start ignores further calls.
                            base.IsConnected = true;
                            m_eProviderState = States.Connected;
                            if( TraceActive )
                            {
                                TW( "set provider state to Connected" );
                            }

                            m_infoitemMain.ChangeTo( ComponentStates.Normal );

                            // Checked again because Stopp may have cleared the flag during
                            // InitializeEventBroker; then the loop ends without starting the
                            // services.
                            if( m_bKeepConnected )
                            {
                                // ChangeState
                                StartServices();
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            // On failure the loop keeps going; the next attempt comes after the 3
                            // s pause plus m_iWaitingTime.
                            m_infoitemMain.ChangeTo( ComponentStates.Error, result.ProblemText, result.SolutionText );
                        }
                    }
                    // The 30 × 100 ms pause runs on every pass, connected or not, so a
                    // SetDisconnected is noticed within about 3 s and a Stopp within about 100 ms.
                    for( int i = 0; m_bKeepConnected && i < 30; i++ )
                    {
                        System.Threading.Thread.Sleep( 100 );
                    }
                }
                if( TraceActive )
                {
                    TWL( "StartProviderServices", "KeepAlive = false" );
                }
            }
            catch( ThreadAbortException )
            {
            }
            catch( Exception eX )
            {
                Failure.DoException( eX );
            }
        }

        private void StartServices()
        {
            if( TraceActive )
            {
                TWE( "StartServices", "" );
            }

            String sServiceName = "";
            try
            {
                // Called from StartProviderServices after each successful connect; it returns at
                // once when base.IsConnected is false.
                if( !base.IsConnected )
                    return;
            }
            catch( Exception eX )
            {
                if( Trace.Active )
                {
                    Failure.DoException( eX, "Exception during " + sServiceName + " service creation" );
                }
                m_infoitemMain.ChangeTo( ComponentStates.Error, l_sErrorServiceStartError, eX.Message );
            }
            if( TraceActive )
            {
                TWL( "StartServices", null );
            }
        }
        #endregion

        #region Stopp()
        /// <summary>
        /// Order matters: the generation bump stops any logon task, clearing m_bKeepConnected ends
        /// the connect thread's loops, and only then the thread is joined for up to 3 s and aborted
        /// if it still runs.
        /// </summary>
        public override void Stopp()
        {
            m_iStartGeneration++;
            m_bKeepConnected = false;

            if( m_threadStartProvider != null )
            {
                m_threadStartProvider.Join( 3000 );

                if( Trace.Active && TraceActive )
                {
                    TW( "Threadstate after Join: " + m_threadStartProvider.ThreadState.ToString() );
                }

                // Abort is called only when the thread is neither unstarted nor stopped, that is,
                // when the 3000 ms join timed out.
                if( ( m_threadStartProvider.ThreadState & ( ThreadState.Unstarted | ThreadState.Stopped ) ) == 0 )
                {
                    if( Trace.Active && TraceActive )
                    {
                        TW( "Call Thread.Abort" );
                    }
                    m_threadStartProvider.Abort();
                }
                // Cleared so the next successful logon in StartProviderTask creates a new connect
                // thread.
                m_threadStartProvider = null;
            }

            base.IsConnected = false;
            m_eProviderState = States.Disconnected;
            if( TraceActive )
            {
                TW( "set provider state to Disconnected" );
            }
            if( m_serviceUserDevice != null )
            {
                // Of the built services, only the user device service is stopped explicitly here
                // before the base provider stops.
                m_serviceUserDevice.Stopp();
            }

            base.Stopp();
        }
        #endregion

        #region SetDisconnected
        /// <summary>
        /// Marks the provider disconnected, raises the reconnect wait to iWaitingTime if larger,
        /// and resets the status items to one server-connection error.
        /// </summary>
        internal void SetDisconnected( Int32 iWaitingTime )
        {
            if( TraceActive )
            {
                TWE( "SetDisconnected", "Waiting time = '" + iWaitingTime.ToString() + "'" );
            }

            // When already Disconnected, for example after Stopp, nothing changes, not even the
            // waiting time.
            if( m_eProviderState == States.Disconnected )
            {
                if( TraceActive )
                {
                    TWL( "SetDisconnected", "provider is already Disconnected" );
                }
                return;
            }

            if( m_iWaitingTime < iWaitingTime )
            {
                m_iWaitingTime = iWaitingTime;
            }

            base.IsConnected = false;

            m_eProviderState = States.Disconnected;
            if( TraceActive )
            {
                TW( "set provider state to Disconnected" );
            }

            // delete all items
            base.InfoItems.Clear();
            // InfoItems.Clear removes every item, including those services added through
            // AddInfoItem, so only the main item is present afterwards.
            m_infoitemMain.ChangeTo( ComponentStates.Error, l_sServerConnectionError, l_sServerConnectionSolution );

            AddInfoItem( m_infoitemMain );
            if( TraceActive )
            {
                TWL( "SetDisconnected", "provider is Disconnected" );
            }
        }
        #endregion

        #region GetCommunicationDescription
        /// <summary>
        /// returns the corresponding description for the communication parameters
        /// </summary>
        internal static string GetCommunicationDescription( string sCommunicationName )
        {
            // Matching is exact and case-sensitive: "Mobile" and "mobile" both give the mobile
            // phone text, while "Xmp", "MOBILE" or null give an empty string.
            switch( sCommunicationName )
            {
            case _sPhoneBusiness:
            case _sPhoneBusinessLower:
                return l_sDescriptionPhoneBusiness;
            case _sPhoneBusiness2:
            case _sPhoneBusiness2Lower:
                return l_sDescriptionPhoneBusiness2;
            case _sPhoneHome:
            case _sPhoneHomeLower:
                return l_sDescriptionPhoneHome;
            case _sPhoneMobile:
            case _sPhoneMobileLower:
                return l_sDescriptionPhoneMobile;
            case _sEmail1:
            case _sEmail1Lower:
                return l_sDescriptionEmail1;
            case _sEmail2:
            case _sEmail2Lower:
                return l_sDescriptionEmail2;
            case _sSip:
            case _sSipLower:
                return l_sDescriptionSip;
            case _sFax:
            case _sFaxLower:
                return l_sDescriptionFax;
            case _sXmp:
                return l_sDescriptionXMP;
            default:
                return "";
            }
        }
        #endregion

        #region Events
        #region TestDialog_Requested
        [EventSubscription( "sharedservices/events/testdialog" )]
        public void TestDialog_Requested( Object sender, EventArgs e )
        {
            // A new, modeless dialog is created on each request; it is owned by the sender when
            // the sender is a window.
            DiagnosticsDialog diagnosticsDialog = new DiagnosticsDialog( m_serviceEventBroker );

            IWin32Window theOwner = sender as IWin32Window;
            if( theOwner == null )
            {
                diagnosticsDialog.Show();
            }
            else
            {
                diagnosticsDialog.Show( theOwner );
            }
        }
        #endregion
        #endregion

        #region properties
        public SharedServicesParameters Parameters
        {
            get
            {
                return m_param;
            }
        }

        /// <summary>
        /// The AddressTranslationService is provided by the SharedService.
        /// </summary>
        internal AddressTranslatorService AddressTranslatorService
        {
            get
            {
                return m_serviceAddressTranslatorService;
            }
        }

        /// <summary>
        /// The ContactDirectoryService is provided by the SharedService.
        /// </summary>
        internal ContactDirectoryService ContactDirectoryService
        {
            get
            {
                return m_serviceContactDirectory;
            }
        }

        /// <summary>
        /// The EventBrokerService is provided by the SharedService.
        /// </summary>
        public EventBrokerService EventBrokerService
        {
            get
            {
                return m_serviceEventBroker;
            }
        }

        /// <summary>
        /// The UserDeviceService is provided by the SharedService.
        /// </summary>
        internal UserDeviceService UserDeviceService
        {
            get
            {
                return m_serviceUserDevice;
            }
        }

        /// <summary>
        /// The UserPresenceService is provided by the SharedService.
        /// </summary>
        internal UserPresenceService UserPresenceService
        {
            get
            {
                return m_serviceUserPresence;
            }
        }

        /// <summary>
        /// The MediaPresenceService is provided by the SharedService.
        /// </summary>
        internal MediaPresenceService MediaPresenceService
        {
            get
            {
                return m_serviceMediaPresence;
            }
        }

        internal ConferenceService.ConferenceService ConferenceService
        {
            get
            {
                return m_serviceConference;
            }
        }

        internal JournalService.JournalService JournalService
        {
            get
            {
                return m_serviceJournal;
            }
        }

        internal RulesService.RulesService RulesService
        {
            get
            {
                return m_serviceRules;
            }
        }

        internal TellMeWhenService TellMeWhenService
        {
            get
            {
                return m_serviceTellMeWhen;
            }
        }

        internal UserDataService UserDataService
        {
            get
            {
                return m_UserDataService;
            }
        }

        internal UserPreferencesService UserPreferencesService
        {
            get
            {
                return m_serviceUserPreferences;
            }
        }

        internal Siemens.Symphonia.Services.DomainLicenceService.DomainLicenceManagement DomainLicenceManagement
        {
            get
            {
                return LicenseServiceProvider.DomainLicenceManagement;
            }
        }

        internal Siemens.Symphonia.Services.LicenseGrantingService.LicenseGrantingManagement LicenseGrantingManagement
        {
            get
            {
                return LicenseServiceProvider.LicenseGrantingManagement;
            }
        }

        /// <summary>
        /// Is the Provider connected with the server?
        /// </summary>
        public bool ProviderConnected
        {
            // Set true by StartProviderServices after the event broker starts, and false by Stopp
            // and SetDisconnected.
            get
            {
                return base.IsConnected;
            }
        }

        /// <summary>
        /// Shall the Provider connect to server?
        /// </summary>
        public bool KeepConnected
        {
            // False after Stopp; StartProviderTask sets it back to true on the next successful
            // logon.
            get
            {
                return m_bKeepConnected;
            }
        }

        /// <summary>
        /// Shall the Provider use the ContactService?
        /// </summary>
        public bool UseContactService
        {
            get
            {
                return m_bUseContactService;
            }
        }

        internal Contact MyOwn
        {
            get
            {
                return m_contactMyOwn;
            }
        }
        #endregion

        #region GetServices()
        /// <summary>
        /// Evaluated lazily, so the fields are read at enumeration time; services whose fields are
        /// null are skipped, and the order is fixed by the sequence of checks here.
        /// </summary>
        public override IEnumerable<Siemens.OptiClient.Plugins.Services.Service> GetServices()
        {
            if( m_serviceEventBroker != null )
            {
                yield return m_serviceEventBroker;
            }
            if( m_serviceContactDirectory != null )
            {
                yield return m_serviceContactDirectory;
            }
            if( m_serviceUserPresence != null )
            {
                yield return m_serviceUserPresence;
            }
            if( m_UserDataService != null )
            {
                yield return m_UserDataService;
            }
            if( m_serviceConference != null )
            {
                yield return m_serviceConference;
            }
            if( m_serviceJournal != null )
            {
                yield return m_serviceJournal;
            }
            if( m_serviceUserDevice != null )
            {
                yield return m_serviceUserDevice;
            }
            if( m_serviceUserStatus != null )
            {
                yield return m_serviceUserStatus;
            }
            if( m_serviceTellMeWhen != null )
            {
                yield return m_serviceTellMeWhen;
            }
            if( m_serviceUserPreferences != null )
            {
                yield return m_serviceUserPreferences;
            }
            if( m_serviceCredentials != null )
            {
                yield return m_serviceCredentials;
            }
            if( m_serviceRules != null )
            {
                yield return m_serviceRules;
            }
            if( m_servicePresenceTarget != null )
            {
                yield return m_servicePresenceTarget;
            }
            if( m_serviceProfessional != null )
            {
                yield return m_serviceProfessional;
            }
            if( m_serviceAddressTranslatorService != null )
            {
                yield return m_serviceAddressTranslatorService;
            }
            if( m_serviceMailbox != null )
            {
                yield return m_serviceMailbox;
            }
        }
        #endregion

        #region Add InfoItem
        /// <summary>
        /// Used by the services to show their own status entries; SetDisconnected clears them all.
        /// </summary>
        internal void AddInfoItem( InfoItem infoitem )
        {
            InfoItems.Add( infoitem );
        }
        #endregion

        #region Remove InfoItem
        internal void RemoveInfoItem( InfoItem infoitem )
        {
            InfoItems.Remove( infoitem );
        }
        #endregion

        #region GetContactBySymUserId
        /// <summary>
        /// SymUserId format = guid@server
        /// </summary>
        internal Contact GetContactBySymUserId( String sSymUserId )
        {
            // A badly formatted id is only reported; the lookup still runs with the given value.
            if( sSymUserId.Contains( " " ) || !sSymUserId.Contains( "@" ) )
            {
                Failure.DoDevelopmentRequest( "Parameter SymUser has not the format for SymUser. It contains blank or not a @" );
            }
            Contact contact;

            // search in own contact
            if( MyOwn != null && MyOwn.CommAddrs != null && MyOwn.CommAddrs.Length > 0 )
            {
                // The own contact matches when one of its communication addresses has usage
                // "pridalor", description "PridaLor-UserPresence" and the requested id as user
                // value.
                foreach( CommAddr commAddr in MyOwn.CommAddrs )
                {
                    if( commAddr.Usage == "pridalor" &&
                        commAddr.Descr == "PridaLor-UserPresence" &&
                        commAddr.UserValue == sSymUserId )
                    {
                        return MyOwn;
                    }
                }
            }

            // Read without taking the lock; writes happen under the lock below.
            if( m_dictionarySymContacts.ContainsKey( sSymUserId ) )
            {
                return m_dictionarySymContacts[sSymUserId];
            }

            contact = null;
            if( contact == null )
            {
                // A miss is not cached, so each later call for the same unknown id searches the
                // contact manager and directories again.
                contact = FindContactBySymUserId( sSymUserId );
            }

            if( contact != null )
            {
                lock( m_dictionarySymContacts )
                {
                    // Another thread may have cached a contact for the same id during the search;
                    // that one is returned, so all callers share one instance per id.
                    if( m_dictionarySymContacts.ContainsKey( sSymUserId ) )
                    {
                        contact = m_dictionarySymContacts[sSymUserId];
                    }
                    else
                    {
                        m_dictionarySymContacts.Add( sSymUserId, contact );
                    }
                }
            }

            return contact;
        }
        #endregion

        #region FindContactBySymUserId
        /// <summary>
        /// SymUserId format = guid@server
        /// </summary>
        private Contact FindContactBySymUserId( String sSymUserId )
        {
            // Holding m_locker for the whole search means concurrent lookups queue; with directory
            // searches each taking up to 10 s, a caller can wait for several of them.
            try
            {
                Monitor.Enter( m_locker );

                // The local contacts are searched first, by the custom field "SymUserId"; the
                // first match wins.
                Contact[] contacts =
                Siemens.OptiClient.Base.Contacts.ContactManager.Contacts.GetItemByCustomFields( "SymUserId", sSymUserId );

                if( contacts.Length > 0 )
                {
                    return contacts[0];
                }

                // Search in the directory
                if( m_serviceContactDirectory == null )
                {
                    return null;
                }

                // Reset so the result of an earlier lookup is not returned.
                m_contactFound = null;

                // Directories are searched only when the contact directory service is connected
                // and licensed; otherwise the result is null.
                if( m_serviceContactDirectory.IsConnected && m_serviceContactDirectory.IsLicensed )
                {
                    Directory foundDirectory = null;
                    foreach( Directory symphoniaDirectory in m_serviceContactDirectory.Directories )
                    {
                        // The directory with id "svc-globalcontactlist", compared
                        // case-insensitively through ToLower, is searched alone; only when it is
                        // absent are all directories tried in turn until one finds the contact.
                        if( String.Compare( symphoniaDirectory.Id.ToLower(), "svc-globalcontactlist" ) == 0 )
                        {
                            foundDirectory = symphoniaDirectory;
                            break;
                        }
                    }
                    if( foundDirectory == null )
                    {
                        foreach( Directory symphoniaDirectory in m_serviceContactDirectory.Directories )
                        {
                            m_contactFound = FindContactBySymUserIdByDirectory( sSymUserId, symphoniaDirectory );
                            if( m_contactFound != null )
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_contactFound = FindContactBySymUserIdByDirectory( sSymUserId, foundDirectory );
                    }
                }

                if( m_contactFound != null )
                {
                    if( TraceActive )
                    {
                        TW( "FindContactBySymUserId - User found = " + m_contactFound.FullName );
                    }
                    return m_contactFound;
                }
                if( TraceActive )
                {
                    TW( "FindContactBySymUserId - No User found " );
                }
                return null;
            }
            catch( ThreadAbortException )
            {
            }
            catch( Exception eX )
            {
                if( Trace.Active )
                {
                    Failure.DoDevelopmentRequest( eX );
                }
            }
            finally
            {
                Monitor.Exit( m_locker );
            }
            // Reached after a caught exception or ThreadAbortException; the finally block has
            // already released m_locker.
            return null;
        }

        private Contact FindContactBySymUserIdByDirectory( String sSymUserId, Directory symphoniadirectory )
        {
            // The filter asks for an exact match of PridaLorUserId with the given id.
            SearchFilter searchFilter = new SearchFilter( Operation.Equal );
            SearchCriteria searchCriteria = new SearchCriteria( Operation.Equal );
            searchCriteria.Add( Criterions.PridaLorUserId, sSymUserId );
            searchFilter.Add( searchCriteria );
            // The new id tags this search; a late result for search 3 arriving during search 4 is
            // dropped by the completion handler.
            int searchId = ++m_iSearchId;

            if( symphoniadirectory != null )
            {
                // A fresh, unsignalled handle per search, so a Set from an earlier search cannot
                // release this wait.
                m_eventwaithandleThreadMain = new EventWaitHandle( false, EventResetMode.ManualReset );
                if( m_contactFound == null )
                {
                    if( TraceActive )
                    {
                        TW( "FindContactBySymUserIdByDirectory - Directory Service = " + m_serviceContactDirectory.Id + " - Directory = " + symphoniadirectory.Text + " - SID(" + searchId.ToString() + ")" );
                    }
                    // The handler is added for each search and removes itself only when it
                    // receives the matching id.
                    m_serviceContactDirectory.SearchCompleted += new EventHandler<SearchResultEventArgs>( DirectoryService_SearchCompleted );
                    m_serviceContactDirectory.Search( searchFilter, symphoniadirectory, searchId );
                }

                // wait for event, but abort after timeout
                m_eventwaithandleThreadMain.WaitOne( 10000, false );

                if( m_contactFound != null )
                {
                    if( TraceActive )
                    {
                        TW( "FindContactBySymUserIdByDirectory - User found = " + m_contactFound.FullName );
                    }
                    return m_contactFound;
                }
            }
            else if( TraceActive )
            {
                TW( "FindContactBySymUserIdByDirectory - Symphonia Directory missing." );
            }
            return null;
        }

        private void DirectoryService_SearchCompleted( object sender, SearchResultEventArgs e )
        {
            try
            {
                if( sender != null )
                {
                    DirectoryService.DirectoryService directoryService = sender as DirectoryService.DirectoryService;
                    // Results for any search other than the latest are ignored and leave the
                    // handler subscribed.
                    if( e.SearchId != m_iSearchId )
                    {
                        return;
                    }
                    directoryService.SearchCompleted -= DirectoryService_SearchCompleted;
                    if( TraceActive )
                    {
                        TW( "DirectoryService_SearchCompleted - Directory Service = " + directoryService.Id + " - Results = " + e.Contacts.Length.ToString() + " - SID(" + e.SearchId.ToString() + ")" );
                    }
                    if( !e.IsThreadAbort )
                    {
                        // Takes only the first contact; an empty result leaves m_contactFound
                        // null, and the wait is released either way.
                        foreach( Contact contact in e.Contacts )
                        {
                            m_contactFound = contact;
                            break;
                        }
                    }
                    if( m_eventwaithandleThreadMain != null )
                    {
                        m_eventwaithandleThreadMain.Set();
                    }
                }
            }
            catch( Exception eX )
            {
                if( TraceActive )
                {
                    TW( "DirectoryService_SearchCompleted - " + eX.Message );
                }
            }
        }
        #endregion

        /// <summary>
        /// Add an item to the UserInfo
        /// </summary>
        internal void AddUserItem( UserInfoItem.InfoStates State, String Caption, String Text )
        {
            // With IsFusionClient set, no user info entry is added; the overload below follows the
            // same rule and also passes an action.
            if( Siemens.OptiClient.Runtime.Application.IsFusionClient )
                return;

            UserInfoManager.Add( new UserInfoItem( State, Caption, Text ) );
        }

        internal void AddUserItem( UserInfoItem.InfoStates State, String Caption, String Text, Siemens.PluginModel.InfoAction Action )
        {
            if( !Siemens.OptiClient.Runtime.Application.IsFusionClient )
                UserInfoManager.Add( new UserInfoItem( State, Caption, Text, Action ) );
        }

        internal static void UpdateUCPassword( Params.Connection paramConnection, String sUCPassword )
        {
            // Stores the password encrypted and base64-encoded, then saves the whole
            // configuration.
            paramConnection.Password = Siemens.Runtime.Convert.ToBase64( StringCipher.Encrypt( sUCPassword ) );
            Siemens.OptiClient.Config.Config.Save();
        }

        internal static void ChangeUCPassword( Params.Connection paramConnection, String sUCPassword, String sNewPassword )
        {
            String sUrl = ( paramConnection.UseHttps ? "https" : "http" ) + "://" + paramConnection.Server + ":" + paramConnection.Port.ToString() +
            "/ixdefen-servlets/login";
            // The JSON body is built by hand; backslashes in the user id are doubled before quotes
            // are escaped, so a\"b becomes a\\\"b and the escape added for the quote is not
            // doubled again.
            String sPostData = "{\"userId\":\"" + paramConnection.Userid.Replace( "\\", "\\\\" ).Replace( "\"", "\\\"" ) + "\"," +
            "\"password\":\"" + Siemens.Runtime.Convert.ToBase64( sUCPassword ) + "\"," + "\"newPassword\":\"" + Siemens.Runtime.Convert.ToBase64( sNewPassword ) + "\"}";

            ExecuteHttpWebRequest( sUrl, sPostData );
        }

        /// <summary>
        /// Posts the body as UTF-8 JSON with a 10 s timeout; returning without an exception counts
        /// as success, and the response body is not read.
        /// </summary>
        private static void ExecuteHttpWebRequest( String url, String sPostData )
        {
            HttpWebRequest loginRequest = null;
            byte[] postDataBytes = UTF8Encoding.UTF8.GetBytes( sPostData );

            try
            {
                loginRequest = WebRequest.Create( url ) as HttpWebRequest;
                loginRequest.Method = "POST";
                loginRequest.ContentType = "application/json; charset=utf-8";
                loginRequest.ContentLength = postDataBytes.Length;
                loginRequest.Timeout = 10000; // 10 seconds
                loginRequest.UserAgent = UserAgent.GetUserAgent();
                Stream requestStream = loginRequest.GetRequestStream();
                requestStream.Write( postDataBytes, 0, postDataBytes.Length );
                requestStream.Flush();
                requestStream.Close();

                WebResponse response = loginRequest.GetResponse();
            }
            catch( WebException e )
            {
                // An error answer with a body becomes a LoginException carrying that body; a
                // WebException without a response is thrown again, and other exceptions pass
                // through unchanged.
                if( e.Response != null )
                {
                    Stream postDataStream = e.Response.GetResponseStream();
                    StreamReader streamReader = new StreamReader( postDataStream );
                    String responseFromServer = streamReader.ReadToEnd();

                    throw new LoginException( responseFromServer );
                }
                throw e;
            }
        }
        #region UserPresence
        /// <summary>
        /// Updates in place the status id and text of the first "pridalor" /
        /// "PridaLor-UserPresence" address of the own contact; the index i keeps track of its
        /// position in CommAddrs.
        /// </summary>
        public void SetOwnPresenceStatus( Status status )
        {
            // set in MyOwn
            if( MyOwn != null && MyOwn.CommAddrs.Length > 0 )
            {
                int i = 0;
                foreach( CommAddr ca in MyOwn.CommAddrs )
                {
                    if( ca.Usage == "pridalor" &&
                        ca.Descr == "PridaLor-UserPresence" )
                    {
                        MyOwn.CommAddrs[i].Status.Id = status.Id;
                        MyOwn.CommAddrs[i].Status.Text = status.Text;
                        break;
                    }
                    i++;
                }
            }
        }
        #endregion UserPresence

        #region Private Trace-Methods
        /// <summary>
        /// Writes an entry trace line: ("Start", "ProviderState = Connected") gives "Start (E) -
        /// ProviderState = Connected", and an empty argument gives just "Start (E)".
        /// </summary>
        private void TWE( string sName, string sParameters )
        {
            if( String.IsNullOrEmpty( sParameters ) )
            {
                TW( sName + " (E)" );
            }
            else
            {
                TW( sName + " (E) - " + sParameters );
            }
        }

        /// <summary>
        /// Writes a leave trace line: ("CheckParameters", false) gives "CheckParameters (L) -
        /// Return = False", and null gives "CheckParameters (L)".
        /// </summary>
        private void TWL( string sName, object oReturn )
        {
            if( oReturn == null )
            {
                TW( sName + " (L)" );
            }
            else
            {
                TW( sName + " (L) - Return = " + oReturn.ToString() );
            }
        }

        /// <summary>
        /// Checks Trace.Active itself, so callers that skip the TraceActive test write nothing
        /// while tracing is off; every line goes out under the category "SSSSP".
        /// </summary>
        private void TW( String sText )
        {
            if( !Trace.Active )
                return;

            Trace.WriteLine( sText, "SSSSP" );
        }

        /// <summary>
        /// Reads Trace.Active on each access, so turning tracing on or off takes effect
        /// immediately.
        /// </summary>
        private bool TraceActive
        {
            get
            {
                return Trace.Active;
            }
        }
        #endregion
    }
}

/*
 * Keeps the user's own presence on the presence server in step with local events and, when it is
 * switched on, with the Lync client. Each time the provider connects, a background start thread
 * waits for a license and a server connection, reads the deployment mode, fills the selectable
 * statuses and applies the user's current state. Screen saver, session lock, suspend and call
 * events all go through SwitchUserPresenceStatus. It moves the status to be-right-back, away or
 * busy and records for each trigger whether it made the change, so it can undo it later. Server
 * presence events set OwnStatus and are pushed to Lync, Lync changes are pushed back to the
 * server, and pending counters stop each change from echoing back to where it came from.
 */
using Microsoft.Lync.Model;
using Microsoft.Win32;
using PublicDomain;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using Siemens.Collections.Generic;
using Siemens.Communication;
using Siemens.Diagnostics;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Base.LimitedModeService;
using Siemens.OptiClient.Base.UserProfiles;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Communication.DeviceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.RulesService;
using Siemens.OptiClient.SharedServices.PresenceService;
using Siemens.OptiClient.SharedServices.RulesService;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.RulesService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Contact = Siemens.OptiClient.Base.Contacts.Contact;
using ContactManager = Siemens.OptiClient.Base.Contacts.ContactManager;
using ForwardingSettings = Siemens.Symphonia.Services.RulesService.ForwardingSettings;

namespace Elmerio.OptiClient.ServletServices.PresenceService
{
    /// <summary>
    /// Builds on StatusService, whose OwnStatus, Statuses, AddStatus, FlushStatus and state members
    /// it uses. Changes this class sends to the server go through ChangeOwnStatus, while server
    /// events set OwnStatus directly through DoOwnStatus.
    /// </summary>
    public class UserStatusService : StatusService, IPresenceStatus
    {
        /// <summary>
        /// Used in pairs around most methods: TWE where a method starts and TWL before it leaves,
        /// with TW for steps in between.
        /// </summary>
        Provider.Trace Trace = new ServletServices.Provider.Trace("USSTS");

        /// <summary>
        /// Display texts for the statuses offered in the normal deployment modes, looked up once
        /// when the type initializes.
        /// </summary>
        private static readonly string l_sUserPresenceStatusAvailable = Lng.GetString("UserStatusService", "statusUserPresence.Available.Text", "Verfügbar");
        private static readonly string l_sUserPresenceStatusAway = Lng.GetString("UserStatusService", "statusUserPresence.Away.Text", "Abwesend");
        private static readonly string l_sUserPresenceStatusInMeeting = Lng.GetString("UserStatusService", "statusUserPresence.InMeeting.Text", "In einer Besprechung");
        private static readonly string l_sUserPresenceStatusBeRightBack = Lng.GetString("UserStatusService", "statusUserPresence.BeRightBack.Text", "Bin gleich zurück");
        private static readonly string l_sUserPresenceStatusDoNotDisturb = Lng.GetString("UserStatusService", "statusUserPresence.DoNotDisturb.Text", "Bitte nicht stören");
        private static readonly string l_sUserPresenceStatusBusy = Lng.GetString("UserStatusService", "statusUserPresence.Busy.Text", "Beschäftigt");
        private static readonly string l_sUserPresenceStatusUnknown = Lng.GetString("UserStatusService", "statusUserPresence.Unknown.Text", "Unbekannt");
        private static readonly string l_sUserPresenceStatusUnavailable = Lng.GetString("UserStatusService", "statusUserPresence.Unavailable.Text", "Nicht verfügbar");
        private static readonly string l_sUserPresenceStatusInACall = Lng.GetString("UserStatusService", "statusUserPresence.InACall.Text", "In a Call");
        /// <summary>
        /// Display texts for the OCS_ statuses. The SwitchTo helpers and
        /// ConvertToPresenceServiceStatus also use them, whatever the deployment mode.
        /// </summary>
        private static readonly string l_sOCS_UserPresenceStatusAvailable = Lng.GetString("UserStatusService", "OCS_statusUserPresence.Available.Text", "Verfügbar");
        private static readonly string l_sOCS_UserPresenceStatusAway = Lng.GetString("UserStatusService", "OCS_statusUserPresence.Away.Text", "Abwesend");
        private static readonly string l_sOCS_UserPresenceStatusBeRightBack = Lng.GetString("UserStatusService", "OCS_statusUserPresence.BeRightBack.Text", "Bin gleich zurück");
        private static readonly string l_sOCS_UserPresenceStatusDoNotDisturb = Lng.GetString("UserStatusService", "OCS_statusUserPresence.DoNotDisturb.Text", "Bitte nicht stören");
        private static readonly string l_sOCS_UserPresenceStatusBusy = Lng.GetString("UserStatusService", "OCS_statusUserPresence.Busy.Text", "Beschäftigt");
        private static readonly string l_sOCS_UserPresenceStatusUnknown = Lng.GetString("UserStatusService", "OCS_statusUserPresence.Unknown.Text", "Unbekannt");
        private static readonly string l_sOCS_UserPresenceStatusAppearOffline = Lng.GetString("UserStatusService", "OCS_statusUserPresence.AppearOffline.Text", "Offline");
        private static readonly string l_sOCS_UserPresenceStatusInACall = Lng.GetString("UserStatusService", "OCS_statusUserPresence.InACall.Text", "In a Call");
        /// <summary>
        /// Texts the license loop in Start shows on the info item while no usable license exists.
        /// </summary>
        private static string l_sErrorNoLicensePluginText = Lng.GetString("UserStatusService", "errorNoLicensePlugin.Text", "Das Lizensierungsmodul konnte nicht gefunden werden.");
        private static string l_sErrorNoLicensePluginSolution = Lng.GetString("UserStatusService", "errorNoLicensePlugin.Solution", "Fügen Sie das Lizensierungsmodul hinzu.");
        private static string l_sErrorNoLicenseText = Lng.GetString("UserStatusService", "errorNoLicense.Text", "Die Lizenz ist nicht verfügbar oder gültig.");
        /// <summary>
        /// Shown on the info item while InitializeUserStatus waits for the connector, and when the
        /// management connection drops.
        /// </summary>
        private static readonly string l_sDisconnectText = Lng.GetString("UserStatusService", "DisconnectText.Text", "UserStatusService is not connected");
        private static readonly string l_sDisconnectSolutionText = Lng.GetString("UserStatusService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        /// <summary>
        /// Component entry that Start adds to the provider and Stopp removes. ChangeTo sets its
        /// state and the two texts shown with it during the license, reconnect and deployment-mode
        /// steps.
        /// </summary>
        private InfoItem m_infoitemUserStatusService = new InfoItem(
            "SSUSS",
            ComponentStates.Available,
            "",
            "");
        private static readonly string l_sServletUserStatusText = Lng.GetString("UserStatusService", "Text", "PridaLor Servlet User Status");
        private static readonly string l_sConnectionProblemText = Lng.GetString("UserStatusService", "ConnectionProblemText.Text", "UserStatusService service has lost the connection to the PridaLor server.");
        private static readonly string l_sPridaLorUserStatusText = Lng.GetString("UserStatusService", "Text", "Servlet User Status");
        /// <summary>
        /// The mode the server reported in InitializeUserStatus. Until that call succeeds it keeps
        /// the field's default, Normal.
        /// </summary>
        internal PresenceManagement31.DeploymentMode DeploymentMode { get { return m_eDeploymentMode; } }
        /// <summary>
        /// Runs Start in the background. Provider_Connected starts it on every connect and Stopp
        /// stops it.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread;
        private System.Collections.Generic.List<string> m_listSubscriptions = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Server-side presence API. Writes of the own status, note and time zone go through it,
        /// and most of them check its Connected flag first.
        /// </summary>
        private PresenceManagement31 m_managementPresence;
        /// <summary>
        /// Decides whether status ids carry the plain names or the OCS_ names in GetStatusByString,
        /// GetStringById, SetUserPresenceStates and the SwitchTo helpers.
        /// </summary>
        private PresenceManagement31.DeploymentMode m_eDeploymentMode = PresenceManagement31.DeploymentMode.Normal;
        /// <summary>
        /// Holds what AddStatus returned for berightback in the normal modes, or for offline in OCS
        /// mode.
        /// </summary>
        private Siemens.OptiClient.PresenceService.Status m_statusUnavailable = null;
        private ServletServicesProvider m_provider = null;
        private ServletConnectorService _servletConnectorService = null;
        /// <summary>
        /// Serializes SwitchUserPresenceStatus so two triggers from different threads never
        /// evaluate and change the flags at the same time.
        /// </summary>
        private object _lock = new object();
        /// <summary>
        /// The single trigger waiting for a retry. While it is not None, SwitchUserPresenceStatus
        /// drops every new trigger, and the retry later reads the flags as they are at that moment.
        /// </summary>
        private PresenceChangeType _pendingChange = PresenceChangeType.None;
        /// <summary>
        /// Live conditions: a call, the screen saver, a locked session and a suspended system. The
        /// public event handlers set them before they run SwitchUserPresenceStatus.
        /// </summary>
        private bool _inACall = false;
        private bool _screenSaverRunning = false;
        private bool _sessionLocked = false;
        private bool _systemSuspended = false;
        /// <summary>
        /// Each flag records that this service changed the status because of that trigger, so a
        /// status is restored only when this service changed it. A flag can pass to another
        /// trigger, for example from the screen saver to a lock that is still on.
        /// </summary>
        private bool _changedDueToInACall = false;
        private bool _changedDueToScreenSaver = false;
        private bool _changedDueToSessionLock = false;
        private bool _changedDueToSystemSuspend = false;
        /// <summary>
        /// One-shot timers of one second each. The unlock and screen saver timers run the lock or
        /// screen saver path again after Lync has been set to Free, so that an ongoing call turns
        /// the own status back to busy.
        /// </summary>
        private readonly System.Timers.Timer _timerToSendToBusyInACallAfterUnlocked;
        private readonly System.Timers.Timer _timerToSendToBusyInACallAfterAway;
        private readonly System.Timers.Timer _timerToSendToBusyInACallAfterScreenSaverSwitchedOff;
        /// <summary>
        /// Created in the constructor only when the registry switch turns Lync sync on, together
        /// with SyncLyncStatus. The Lync paths guarded only by SyncLyncStatus depend on the two
        /// being set together.
        /// </summary>
        private UserStatusLync _userStatusLync = null;
        /// <summary>
        /// Set when a DND state from the server meets a Lync presentation activity. While it is
        /// set, the sync methods and ConnectionManager_ConnectionRemoved bring the status back to
        /// available once no call remains.
        /// </summary>
        private bool _WasInPresentation = false;
        /// <summary>
        /// Last combined state from the server. It is stored only on the Lync branch of
        /// ServletConnectorService_UserPresenceChanged, and while it is Unknown both sync
        /// directions skip.
        /// </summary>
        private PresenceManagement31.UserStatus m_ownCombinedPresenceState = PresenceManagement31.UserStatus.Unknown;
        /// <summary>
        /// An own-presence event that arrived while m_managementPresence was null.
        /// InitializeUserStatus replays it once and clears it, and a newer event overwrites an
        /// older one.
        /// </summary>
        private ServletServices.ServletConnector.UserPresenceChangedEventArgs m_lastOwnPresenceChange = null;
        /// <summary>
        /// The device DND feature, found in Start or reported later through FeatureAdded.
        /// ServletConnectorService_UserPresenceChanged keeps its Checked state in line with a
        /// server Dnd state.
        /// </summary>
        private DeviceFeature _softphoneDnd = null;
        /// <summary>
        /// Start runs again on every connect, and this flag keeps FeatureAdded from being hooked
        /// twice.
        /// </summary>
        private bool _featureAddedEventRegistered = false;
        /// <summary>
        /// Repeating timer of 30 seconds that zeroes both pending counters. Each sync call stops
        /// and restarts it, so the reset comes 30 seconds after the last sync and then every 30
        /// seconds while it runs.
        /// </summary>
        private readonly System.Timers.Timer _timerToClearPendingRequests;
        /// <summary>
        /// Poll timer for the Lync sign-in. It is configured and started only by
        /// SynchronizeUCWithLyncStatusWhenLyncClientSignedIn.
        /// </summary>
        private readonly System.Timers.Timer _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn = new System.Timers.Timer();
        /// <summary>
        /// Looked up once in Start. Its LimitedModeChanged event is hooked only when Lync sync is
        /// on.
        /// </summary>
        private ILimitedModeService _limitedModeService = null;
        /// <summary>
        /// Taken only by the timer handler that resets the counters.
        /// </summary>
        private readonly object _lockPendingRequests = new object();
        /// <summary>
        /// Counts the own-status changes that SynchronizeUCWithLyncStatus sent to the server on
        /// Lync's behalf, whose server echo must not be written back to Lync. For example, Lync
        /// turns busy, the counter goes from 0 to 1, the server event reaches
        /// SynchronizeLyncWithUCStatus, and that method lowers it to 0 and leaves Lync alone.
        /// </summary>
        public int PendingUCSyncWithLync = 0;
        /// <summary>
        /// The counterpart for the other direction: while it is above zero,
        /// SynchronizeUCWithLyncStatus uses up one count and returns without writing to the server.
        /// This class only lowers it and resets it.
        /// </summary>
        public int PendingLyncSyncWithUC = 0;

        private Siemens.OptiClient.RulesService.RulesService _RulesService = null;//The instance of the Symphonia rules service provider. Supplied when loading the plugin.            
        /// <summary>
        /// Fetched from the plugin manager on first use and cached. A null lookup leaves the field
        /// null, so the next access asks again.
        /// </summary>
        private Siemens.OptiClient.RulesService.RulesService RulesService
        {
            get
            {
                if (_RulesService == null)
                {
                    _RulesService = (ServletServices.RulesService.RulesService)PluginManager.GetService(typeof(ServletServices.RulesService.RulesService));
                    if (_RulesService != null)
                    {
                    }
                }
                return _RulesService;
            }
        }

        /// <summary>
        /// Profile settings read by SetUserPresenceStates, DoOwnStatus and IsCFURuleActivated. They
        /// are fetched on first use and cached once a lookup returns one.
        /// </summary>
        internal IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (IUserProfiles)PluginManager.GetService(typeof(IUserProfiles));
                }
                return _userProfiles;
            }
        }

        private IUserProfiles _userProfiles = null;


        /// <summary>
        /// Only wires events and builds timers; the actual start waits for the provider's Connected
        /// event. When no PresenceManagement31 is passed, one is built on the same connector
        /// service. An exception is reported through Failure, and whatever was wired before it
        /// stays wired.
        /// </summary>
        internal UserStatusService(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnectorService servletConnectorService,
            PresenceManagement31 managementPresence)
          : base(provider, false, "presence", "PridaLorUserStatus", l_sPridaLorUserStatusText)
        {
            try
            {
                _servletConnectorService = servletConnectorService;
                m_managementPresence = managementPresence;
                if (m_managementPresence == null)
                {
                    m_managementPresence = new PresenceManagement31(provider, _servletConnectorService);
                }
                if (_servletConnectorService != null)
                {
                    // Own-presence events from the server arrive here from now on, even before
                    // Start has run. That is why the handler can store an early event for replay.
                    _servletConnectorService.UserPresenceChanged += ServletConnectorService_UserPresenceChanged;
                }

                // Start moves this to Loaded | LoadError once a license is granted, and to
                // Available after the server setup.
                ServiceState = States.LoadError;

                // Connect and disconnect events exist only on a ServletServicesProvider. With any
                // other provider m_provider stays null and nothing here starts the service.
                m_provider = provider as ServletServicesProvider;
                if (m_provider != null)
                {
                    m_provider.Connected += Provider_Connected;
                    m_provider.Disconnected += Provider_Disconnected;
                }

                // Start runs on this thread, at below-normal priority, each time the provider
                // connects.
                m_StartDelegateThread = new StartDelegateThread("UserStatusServiceStartDelegateThread",
                  ThreadPriority.BelowNormal, 1500, new MethodDelegate(Start), null);
                // Lync sync is turned on only when the registry value is 1; the default 0 leaves
                // _userStatusLync null. SyncLyncStatusAfterResume starts false, so the first Start
                // pushes the server state to Lync rather than the other way round.
                if (Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.SyncLyncStatus", 0) == 1)
                {
                    SyncLyncStatus = true;
                    _userStatusLync = new UserStatusLync(this);
                    SyncLyncStatusAfterResume = false;
                }
                // Removed connections can end a DND that a Lync presentation kept; see
                // ConnectionManager_ConnectionRemoved.
                ConnectionManager.ConnectionRemoved += ConnectionManager_ConnectionRemoved;

                // AutoReset false makes each of these fire once per Start, and the handlers also
                // call Stop.
                _timerToSendToBusyInACallAfterUnlocked = new System.Timers.Timer();
                _timerToSendToBusyInACallAfterUnlocked.AutoReset = false;
                _timerToSendToBusyInACallAfterUnlocked.Interval = 1000;
                _timerToSendToBusyInACallAfterUnlocked.Elapsed += _timerToSendToBusyInACallAfterUnlocked_Elapsed;

                _timerToSendToBusyInACallAfterScreenSaverSwitchedOff = new System.Timers.Timer();
                _timerToSendToBusyInACallAfterScreenSaverSwitchedOff.AutoReset = false;
                _timerToSendToBusyInACallAfterScreenSaverSwitchedOff.Interval = 1000;
                _timerToSendToBusyInACallAfterScreenSaverSwitchedOff.Elapsed += _timerToSendToBusyInACallAfterScreenSaverSwitchedOff_Elapsed;

                _timerToSendToBusyInACallAfterAway = new System.Timers.Timer();
                _timerToSendToBusyInACallAfterAway.AutoReset = false;
                _timerToSendToBusyInACallAfterAway.Interval = 1000;
                _timerToSendToBusyInACallAfterAway.Elapsed += _timerToSendToBusyInACallAfterAway_Elapsed;

                // Not started here; the first sync call starts it. With AutoReset true it then
                // fires every 30 seconds.
                _timerToClearPendingRequests = new System.Timers.Timer();
                _timerToClearPendingRequests.AutoReset = true;
                _timerToClearPendingRequests.Interval = 30000;
                _timerToClearPendingRequests.Elapsed += _timerToClearPendingRequests_Elapsed;
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
        }

        /// <summary>
        /// Zeroes both echo counters, so a count whose echo never arrived stops holding back later
        /// syncs.
        /// </summary>
        private void _timerToClearPendingRequests_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_lockPendingRequests)
            {
                PendingUCSyncWithLync = 0;
                PendingLyncSyncWithUC = 0;
            }
        }


        #region Start, Stopp and ServiceStateChange

        /// <summary>
        /// Starts the delegate thread, which runs Start. A thread abort is swallowed and other
        /// errors are reported as development requests.
        /// </summary>
        private void Provider_Connected(object sender, EventArgs e)
        {
            try
            {
                Trace.TWE("Provider_Connected");

                m_StartDelegateThread.Start();

                Trace.TWL("Provider_Connected");
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
        }

        private void Provider_Disconnected(object sender, System.EventArgs e)
        {
            Trace.TWE("Provider_Disconnected");

            // Stopp marks the service disconnected and stops the start thread. The next Connected
            // event starts everything again.
            Stopp();

            Trace.TWL("Provider_Disconnected");
        }

        /// <summary>
        /// Runs on the delegate thread and blocks until a license is granted. It then publishes the
        /// softphone DND feature, waits for the server through InitializeUserStatus, applies the
        /// server's current state to OwnStatus and syncs with Lync in the direction that
        /// SyncLyncStatusAfterResume selects. Finally it hooks limited-mode changes and clears the
        /// echo counters.
        /// </summary>
        private void Start()
        {
            Trace.TWE("UserStatusService, Start");

            bool fLicensed = false;

            // Retry state for the license loop; the wait after each pass is derived from these
            // further down.
            int count = 1;
            int initialDelay = 3000; // 3000 milliseconds in ms
            int tryGetLicenseMaxDelay = 60000; // 1 minute = 60000 milliseconds in ms
            Random random = new Random();

            try
            {
                // Published before the waits, so the license states reported below show up on it.
                m_provider.AddInfoItem(m_infoitemUserStatusService);

                do
                {
                    // When the license service does not exist yet, continue jumps to the while
                    // test, which is still true, so the loop asks again at once with no delay.
                    ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
                    if (licenseService == null)
                        continue; // wait till the license service exists before continue with try catch, otherwise the timeing could be with high probability false
                    License license = licenseService.RequestLicense("Siemens.OptiClient.SharedServicesProvider.PresenceService");
                    // A null license gets the missing-module texts; the loop then waits and asks
                    // again.
                    if (license == null)
                    {
                        m_infoitemUserStatusService.ChangeTo(
                          ComponentStates.StartingError,
                          l_sErrorNoLicensePluginText,
                          l_sErrorNoLicensePluginSolution);
                        Trace.TW("UserStatusService, Start - License == null");
                    }
                    else
                    {
                        switch (license.State)
                        {
                            // FeatureNotSupported still counts as licensed. The service runs, and
                            // the info item shows the no-license texts while it is marked
                            // Available.
                            case Siemens.Platform.Licensing.LicenseState.FeatureNotSupported:
                                {
                                    m_infoitemUserStatusService.ChangeTo(
                                        ComponentStates.Available,
                                        l_sErrorNoLicensePluginText,
                                        l_sErrorNoLicenseText);
                                    Trace.TWL("UserStatusService, Start", "FeatureNotSupported");
                                    fLicensed = true;
                                    break;
                                }
                            // Only this state and FeatureNotSupported end the loop.
                            case Siemens.Platform.Licensing.LicenseState.Licensed:
                                {
                                    Trace.TW("UserStatusService, Start - Licensed");
                                    fLicensed = true;
                                    break;
                                }
                            // Any other license state shows a starting error, and the loop keeps
                            // asking until the state changes.
                            default:
                                {
                                    m_infoitemUserStatusService.ChangeTo(
                                        ComponentStates.StartingError,
                                        l_sErrorNoLicensePluginText,
                                        l_sErrorNoLicenseText);
                                    Trace.TWL("UserStatusService, Start",
                                        l_sErrorNoLicensePluginText + "(" + license.State.ToString() + ") - Waiting for the license state to change");
                                    break;
                                }
                        }
                    }

                    // consider exponential backoff
                    // 3000 ... 6000 ... 12000 ... 24000 ... 48000 ... 60000 ms (1 minute) ... 60000 ...60000 ... 
                    int delayTime = (int)(count++ * initialDelay * random.NextDouble());
                    // count rises by one per pass and NextDouble lies in [0, 1), so each wait is a
                    // random value below count times 3000 ms. Pass 1 waits under 3000 ms and pass
                    // 4 under 12000 ms; for example, count 4 and 0.5 give 6000 ms. The 60000 cap
                    // can only take effect from pass 21 on.
                    if (delayTime > tryGetLicenseMaxDelay)
                    {
                        delayTime = tryGetLicenseMaxDelay;
                    }
                    Trace.TW("UserPresenceService, Start - delayTime for try to get the license again (ms) = " + delayTime);

                    //wait ( 100msec + at least DelayTime )
                    int iTimeOut = (delayTime / 100);
                    // Waits in steps of 100 ms, delayTime / 100 of them with the remainder
                    // dropped. 6050 ms gives 60 steps, that is 6000 ms, and a delay under 100 ms
                    // gives no wait at all.
                    for (int i = 0; i < iTimeOut; i++)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                }
                while (!fLicensed);

                // Loaded, still combined with LoadError until the server setup below finishes.
                ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Loaded | States.LoadError;

                // Softphone DND sync is on unless the registry value is set to something other
                // than 1.
                if (Siemens.OptiClient.Runtime.Registry.ReadInt32("ServletServicesProvider.SyncSoftphoneDND", 1) == 1)
                {
                    Siemens.OptiClient.Communication.DeviceService.DeviceService deviceService = PluginManager.GetService(typeof(Siemens.OptiClient.Communication.DeviceService.DeviceService)) as Siemens.OptiClient.Communication.DeviceService.DeviceService;
                    if (deviceService != null && deviceService.DeviceFeatureManager != null)
                    {
                        // Takes the first feature whose Id is the DND feature name. If none exists
                        // yet, FeatureAdded picks one up later.
                        foreach (Siemens.Communication.DeviceFeature feature in deviceService.DeviceFeatureManager.Features)
                        {
                            if (feature.Id == DeviceState.Features.DND.ToString())
                            {
                                _softphoneDnd = feature;
                                break;
                            }
                        }
                        if (!_featureAddedEventRegistered)
                        {
                            deviceService.DeviceFeatureManager.FeatureAdded += DeviceFeature_FeatureAdded;
                            _featureAddedEventRegistered = true;
                        }
                    }
                }

                // Blocks until the connector is connected. It returns false for an unsupported
                // deployment mode, for a management object that is not connected, or after an
                // exception, and in that case the service stays in the loaded-with-error state.
                if (InitializeUserStatus())
                {
                    // Offline is the fallback when the user record has no state. When both are
                    // present, the combined presence wins over the user presence.
                    UserPresenceState.PresenceState userState = UserPresenceState.PresenceState.Offline;

                    User user = _servletConnectorService.GetUser();
                    if (user != null && user.State != null)
                    {
                        if (user.State.CombinedPresence != null && user.State.CombinedPresence.State.HasValue)
                        {
                            userState = user.State.CombinedPresence.State.Value;
                        }
                        else if (user.State.UserPresence != null && user.State.UserPresence.State.HasValue)
                        {
                            userState = user.State.UserPresence.State.Value;
                        }
                    }

                    // Statuses were just rebuilt by InitializeUserStatus, so the mapped enum name
                    // can be found among them.
                    DoOwnStatus(m_managementPresence.GetStatusByPresenceState(userState));

                    // Only from here on does SwitchUserPresenceStatus act on triggers instead of
                    // deferring them.
                    ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Available;

                    // Runs only when Lync is connected. A normal start pushes the server state to
                    // Lync; a start after a resume takes Lync's state to the server and clears the
                    // resume flag. Both skip while m_ownCombinedPresenceState is still Unknown,
                    // and it stays Unknown until a server event has gone through the Lync branch
                    // of the presence handler.
                    if (SyncLyncStatus == true && _userStatusLync != null && _userStatusLync.IsLyncClientConnected == true)
                    {
                        if (!SyncLyncStatusAfterResume)
                        {
                            Trace.TW("SynchronizeLyncWithUCStatus - normal init");
                            SynchronizeLyncWithUCStatus();
                        }
                        else
                        {
                            Trace.TW("SynchronizeUCWithLyncStatus - Suspend init");
                            SyncLyncStatusAfterResume = false;
                            SynchronizeUCWithLyncStatus();
                        }
                    }

                }
                // Looked up only on the first Start that finds it; later starts keep both the
                // reference and the hook.
                if (_limitedModeService == null)
                {
                    _limitedModeService = PluginManager.GetService(typeof(ILimitedModeService)) as ILimitedModeService;
                    if (_limitedModeService != null)
                    {
                        if (SyncLyncStatus == true) _limitedModeService.LimitedModeChanged += LimitedModeService_LimitedModeChanged;
                    }
                }
                // Reset at the end of every start, so counts left from before a reconnect are not
                // held against new syncs.
                PendingUCSyncWithLync = 0;
                PendingLyncSyncWithUC = 0;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // An abort of the start thread, for example from Stopp, ends the start quietly
                // after the trace.
                Trace.TW("UserStatusService, Start: Thread Abort");
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
            finally
            {
                Trace.TWL("Start");
            }

            SystemInfo3.LogMemoryUsage("UserStatusService started");
            Trace.TWL("UserStatusService, Start");
        }

        /// <summary>
        /// Marks the service disconnected, removes the info item and stops the start thread. The
        /// next Connected event runs Start again, and Start adds the item back.
        /// </summary>
        private void Stopp()
        {
            Trace.TWE("Stopp");

            // Cleared first, so code that checks the connection sees the disconnect before the
            // thread is stopped.
            IsConnected = false;
            m_provider.RemoveInfoItem(m_infoitemUserStatusService);

            m_StartDelegateThread.Stop();

            if (m_managementPresence != null)
            {
            }

            m_listSubscriptions.Clear();

            Trace.TWL("Stopp");
        }
        #endregion

        #region Init/Do Member or Members
        /// <summary>
        /// Two loops. The first waits until the connector is connected and shows the info item as
        /// offline meanwhile. The second asks the server for the deployment mode until the call
        /// succeeds and the provider wants to stay connected. On a supported mode it rebuilds the
        /// statuses, subscribes to the own presence and marks the service connected, which is the
        /// only path that sets the result to true.
        /// </summary>
        private bool InitializeUserStatus()
        {
            Trace.TWE("InitializeUserStatus", "");
            bool flag = false;

            try
            {
                int count = 1;
                int initialDelay = 3000; // 3000 milliseconds in ms
                int maxDelayTime = 60000; // 1 minute = 60000 milliseconds in ms
                Random random = new Random();

                do
                {
                    // While disconnected, the pass shows the reconnect texts and waits. delayTime
                    // follows the same random scheme as the license loop, and a tenth of it goes
                    // to WaitingForReconnect; for example 6000 gives 600.
                    if (!_servletConnectorService.IsConnected)
                    {
                        m_infoitemUserStatusService.ChangeTo(
                          ComponentStates.Offline,
                             l_sDisconnectText,
                             l_sDisconnectSolutionText);

                        // consider exponential backoff
                        // 3000 ... 6000 ... 12000 ... 24000 ... 48000 ... 60000 ms (1 minute) ... 60000 ...60000 ... 
                        int delayTime = (int)(count++ * initialDelay * random.NextDouble());
                        if (delayTime > maxDelayTime)
                        {
                            delayTime = maxDelayTime;
                        }
                        Trace.TW("delayTime for reconnect = " + delayTime);

                        int maxWaitingTime = delayTime / 10;
                        m_managementPresence.WaitingForReconnect(maxWaitingTime);
                    }
                }
                while (!_servletConnectorService.IsConnected);

                // Skipped when the management object is not connected after the wait, and the
                // result then stays false.
                if (m_managementPresence != null && m_managementPresence.Connected)
                {
                    bool retry;
                    do
                    {
                        GetDeploymentModeResultArgs result = m_managementPresence.GetDeploymentMode();
                        // A failed call shows the server's problem text. The loop then asks again
                        // at once, since this branch does not wait.
                        if (!result.Successful)
                        {
                            Trace.TWL("InitializeUserStatus", "GetdeploymentMode failed: " + result.ProblemText);
                            m_infoitemUserStatusService.ChangeTo(
                              ComponentStates.StartingError,
                              result.ProblemText,
                              result.SolutionText);
                        }
                        else
                        {
                            // Stored before the Sametime check, so DeploymentMode reports the
                            // server's answer even when that mode is refused.
                            m_eDeploymentMode = result.DeploymentMode;

                            // check the deploymentMode shortly here, if unsuported stop the service at all
                            if (result.DeploymentMode == PresenceManagement31.DeploymentMode.Sametime)
                            {
                                // The Sametime mode is refused here: the info item shows a
                                // starting error, no statuses are added and the result stays
                                // false.
                                Trace.TWL("InitializeUserStatus", "unsupported Deployment Mode:" + result.DeploymentMode);
                                m_infoitemUserStatusService.ChangeTo(
                                  ComponentStates.StartingError,
                                  "unsupported Deployment Mode:" + result.DeploymentMode,
                                  "");
                            }
                            else
                            {
                                // Statuses have to exist before Start sets OwnStatus from them;
                                // SetUserPresenceStates rebuilds them for the mode just read.
                                SetUserPresenceStates(result.DeploymentMode);
                                SubscribePresenceStatus(_servletConnectorService.MyOwnUserId);
                                // Clears the reconnect or error texts shown during the waits.
                                m_infoitemUserStatusService.ChangeTo(ComponentStates.Available, "");
                                IsConnected = true;
                                flag = true;

                                // consider exponential backoff
                                // 3000 ... 6000 ... 12000 ... 24000 ... 48000 ... 60000 ms (1 minute) ... 60000 ...60000 ... 
                                int delayTime = (int)(count++ * initialDelay * random.NextDouble());
                                // After a success the loop still waits, using the same random
                                // scheme. If KeepConnected is then false, retry is true and the
                                // loop asks for the deployment mode again and rebuilds the
                                // statuses.
                                if (delayTime > maxDelayTime)
                                {
                                    delayTime = maxDelayTime;
                                }
                                Trace.TW("delayTime for reconnect = " + delayTime);

                                int maxWaitingTime = delayTime / 10;
                                m_managementPresence.WaitingForReconnect(maxWaitingTime);
                            }
                        }
                        // Stop only after a successful answer while the provider still wants the
                        // connection; a failure or a provider that does not want the connection
                        // runs the loop again.
                        retry = !result.Successful || !m_provider.KeepConnected;
                    }
                    while (retry);

                    // An own-presence event that arrived before the management object existed is
                    // applied now that the statuses exist, and then dropped.
                    if (m_lastOwnPresenceChange != null)
                    {
                        ServletConnectorService_UserPresenceChanged(null, m_lastOwnPresenceChange);
                        m_lastOwnPresenceChange = null;
                    }
                }
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // An abort is reported as a development request, and the result keeps the value it
                // had reached.
                Failure.DoDevelopmentRequest(ex);
            }
            catch (Exception ex)
            {
                // Any other exception makes the start treat the setup as failed.
                flag = false;
                Failure.DoException(ex);
            }
            Trace.TWL("InitializeUserStatus");
            return flag;
        }

        /// <summary>
        /// Clears the InactiveActivated marker that SynchronizeUCWithLyncStatus sets while Lync is
        /// FreeIdle. If a phone call is still up and Lync's state converts to OCS_Available, Lync
        /// is set to Busy/OnThePhone so that it shows the call again.
        /// </summary>
        internal void SynchronizeLyncWithUCStatusWhenLyncClientWasInactive()
        {
            Trace.TWE("SynchronizeLyncWithUCStatusWhenLyncClientWasInactive");
            // Cleared before the check, so the marker is gone even when no call is up.
            _userStatusLync.InactiveActivated = false;
            if (IsThereConnection() == true)
            {
                Microsoft.Lync.Model.ContactAvailability currentAvailability = _userStatusLync.GetLyncAvailability();
                LyncActivity currentActivity = _userStatusLync.GetLyncActivity();
                PresenceManagement31.UserStatus UCPresenceState = _userStatusLync.ConvertLyncStatusToUCStatus(currentAvailability, currentActivity);
                // Only an available Lync state is corrected; any other Lync state during the call
                // stays as it is.
                if (UCPresenceState == PresenceManagement31.UserStatus.OCS_Available)
                {
                    _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone);
                }
            }
            Trace.TWL("SynchronizeLyncWithUCStatusWhenLyncClientWasInactive");
        }

        /// <summary>
        /// Polls every two seconds until the Lync client reports a state other than Offline, then
        /// copies Lync's converted state to the server. DND and presentation states are left alone
        /// and also end the poll.
        /// </summary>
        private void _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped first, so the restart below is the only way the poll goes on.
            _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn.Stop();
            Trace.TWE("_timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn_Elapsed");
            if (SyncLyncStatus)
            {
                if (_userStatusLync != null)
                {
                    Microsoft.Lync.Model.ContactAvailability currentAvailability = _userStatusLync.GetLyncAvailability();
                    LyncActivity currentActivity = _userStatusLync.GetLyncActivity();

                    // Applies Lync's own state, neither DND, presenting nor Offline, to the server
                    // and clears the presentation marker.
                    if (!((currentAvailability == Microsoft.Lync.Model.ContactAvailability.DoNotDisturb) || currentActivity == LyncActivity.InPresentation) && !(currentAvailability == Microsoft.Lync.Model.ContactAvailability.Offline))
                    {
                        Trace.TWL("ConnectionManager_ConnectionRemoved", "UC presence are going to change to: " + _userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free).ToString());
                        ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(currentAvailability, currentActivity)));
                        _WasInPresentation = false;
                    }
                    // Lync still signing in: check again in two seconds.
                    if (currentAvailability == Microsoft.Lync.Model.ContactAvailability.Offline)
                    {
                        _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn.Start();
                    }
                }
            }

            Trace.TWL("_timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn_Elapsed");
        }
        private delegate void ConnectionManager_ConnectionRemovedDelegate(object sender, ConnectionEventArgs e);
        /// <summary>
        /// Starts the first check of the sign-in poll, two seconds from now, as a one-shot; the
        /// handler restarts it while Lync is Offline.
        /// </summary>
        public void SynchronizeUCWithLyncStatusWhenLyncClientSignedIn()
        {
            Trace.TWE("SynchronizeUCWithLyncStatusWhenLyncClientSignedIn");
            _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn.AutoReset = false;
            _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn.Interval = 2000;
            _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn.Elapsed += _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn_Elapsed;
            _timerToSynchronizeUCWithLyncStatusWhenLyncClientSignedIn.Start();
            Trace.TWL("SynchronizeUCWithLyncStatusWhenLyncClientSignedIn");
        }
        /// <summary>
        /// Entering limited mode drops any pending echo counts and the Lync inactive marker.
        /// Leaving it syncs again through SynchronizeUCWithLyncStatusWhenFusionIsConnected.
        /// </summary>
        private void LimitedModeService_LimitedModeChanged(object sender, EventArgs e)
        {
            if (Trace.Active) Trace.TWE("LimitedModeService_LimitedModeChanged");
            if (_limitedModeService != null)
            {
                if (_limitedModeService.LimitedMode)
                {
                    PendingUCSyncWithLync = 0;
                    PendingLyncSyncWithUC = 0;
                    // The marker would otherwise make a later return from FreeIdle act as if it
                    // happened during the current call.
                    if ((_userStatusLync != null) && (_userStatusLync.InactiveActivated == true)) _userStatusLync.InactiveActivated = false;
                }
                else
                {
                    SynchronizeUCWithLyncStatusWhenFusionIsConnected();
                }
            }
            if (Trace.Active) Trace.TWL("LimitedModeService_LimitedModeChanged");
        }

        /// <summary>
        /// Does nothing unless Lync sync is on. During a call, Lync is set to Free and the unlock
        /// timer is started with _changedDueToSessionLock set, so one second later the lock path
        /// finds the call and switches the own status to busy. Without a call, the server state is
        /// pushed to Lync.
        /// </summary>
        private void SynchronizeUCWithLyncStatusWhenFusionIsConnected()
        {
            if (SyncLyncStatus)
            {
                if (_inACall == true)
                {
                    Trace.TWE("SynchronizeUCWithLyncStatusWhenFusionIsConnected - SyncLyncStatus = true && _inACall == true");

                    _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free);
                    // These flags are what the delayed lock path reads: not locked, but changed by
                    // the lock, so a restore is due.
                    _sessionLocked = false;
                    _changedDueToSessionLock = true;
                    _timerToSendToBusyInACallAfterUnlocked.Start();
                    Trace.TWL("SynchronizeUCWithLyncStatusWhenFusionIsConnected - SyncLyncStatus = true && _inACall == true");
                }
                else
                {
                    SynchronizeLyncWithUCStatus();
                }
            }
        }

        /// <summary>
        /// Mirrors the management connection onto IsConnected and the info item, with the
        /// connection-problem texts when it drops.
        /// </summary>
        private void ManagementPresence_ConnectedChanged(object sender, System.EventArgs e)
        {
            if (m_managementPresence.Connected)
            {
                IsConnected = true;
                m_infoitemUserStatusService.ChangeTo(ComponentStates.Available);
            }
            else
            {
                IsConnected = false;
                m_infoitemUserStatusService.ChangeTo(
                  ComponentStates.Offline,
                  l_sConnectionProblemText,
                  l_sDisconnectSolutionText);
            }
        }


        private void DoSubscriptions()
        {
            if (m_managementPresence == null)
                return;

            if (!m_managementPresence.Connected)
                return;

        }

        /// <summary>
        /// Rebuilds the selectable statuses from the state names the server offers. Each known name
        /// adds a status whose id is the lower-case enum name: for example, the server name dnd
        /// becomes the id donotdisturb in the normal modes and ocs_donotdisturb in OCS mode. Names
        /// that are not listed are skipped.
        /// </summary>
        private void SetUserPresenceStates(PresenceManagement31.DeploymentMode DeploymentMode)
        {
            Trace.TWE("SetUserPresenceStates", "DeploymentMode = " + DeploymentMode.ToString());

            // Read before the flush, so the list is rebuilt from one fresh answer.
            string[] vsUserPresenceStates = m_managementPresence.GetAvailablePresenceStates();

            // Clears the current statuses, so entries from an earlier mode or an earlier answer do
            // not remain.
            FlushStatus();

            switch (DeploymentMode)
            {
                // The three normal modes share one table.
                case PresenceManagement31.DeploymentMode.Normal:
                case PresenceManagement31.DeploymentMode.Undefined:
                case PresenceManagement31.DeploymentMode.NotOfflineSupported:
                    foreach (string sUserPresenceState in vsUserPresenceStates)
                    {
                        switch (sUserPresenceState)
                        {
                            case "available":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.Available.ToString().ToLowerInvariant(),
                                  l_sUserPresenceStatusAvailable);
                                break;
                            case "away":
                                AddStatus(
                                  false,
                                  PresenceManagement31.UserStatus.Away.ToString().ToLowerInvariant(),
                                  l_sUserPresenceStatusAway);
                                break;
                            case "unavailable":
                                AddStatus(
                                  false,
                                  PresenceManagement31.UserStatus.Unavailable.ToString().ToLowerInvariant(),
                                  l_sUserPresenceStatusUnavailable);
                                break;
                            case "berightback":
                                // This status is also kept in m_statusUnavailable.
                                m_statusUnavailable = AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.BeRightBack.ToString().ToLowerInvariant(),
                                  l_sUserPresenceStatusBeRightBack);
                                break;
                            case "busy":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.Busy.ToString().ToLowerInvariant(),
                                  l_sUserPresenceStatusBusy);
                                break;
                            case "dnd":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.Donotdisturb.ToString().ToLowerInvariant(),
                                  l_sUserPresenceStatusDoNotDisturb);
                                break;
                            case "inacall":
                                AddStatus(
                                    true,
                                    PresenceManagement31.UserStatus.InACall.ToString().ToLowerInvariant(),
                                    l_sUserPresenceStatusInACall);
                                break;
                            case "inmeeting":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.InMeeting.ToString().ToLowerInvariant(),
                                  l_sUserPresenceStatusInMeeting);
                                break;
                            default: // nothing
                                break;
                        }
                    }
                    // Set to state 'Unknown'
                    if (userProfiles.UsePresenceUnknown)
                    {
                        AddStatus(
                            true,
                            PresenceManagement31.UserStatus.Unknown.ToString().ToLowerInvariant(),
                            l_sUserPresenceStatusUnknown);
                    }
                    break;
                // Sametime gets no statuses. InitializeUserStatus refuses that mode before calling
                // this method.
                case PresenceManagement31.DeploymentMode.Sametime:
                    {
                        Failure.DoDevelopmentRequest("DeploymentMode 'Sametime' is not supported!");
                        break;
                    }
                // OCS mode has no unavailable or inmeeting entries, and the server name offline
                // becomes appear-offline.
                case PresenceManagement31.DeploymentMode.OCS:
                    foreach (string sUserPresenceState in vsUserPresenceStates)
                    {
                        switch (sUserPresenceState)
                        {
                            case "available":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.OCS_Available.ToString().ToLowerInvariant(),
                                  l_sOCS_UserPresenceStatusAvailable);
                                break;
                            case "away":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.OCS_Away.ToString().ToLowerInvariant(),
                                  l_sOCS_UserPresenceStatusAway);
                                break;
                            case "berightback":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.OCS_BeRightBack.ToString().ToLowerInvariant(),
                                  l_sOCS_UserPresenceStatusBeRightBack);
                                break;
                            case "busy":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.OCS_Busy.ToString().ToLowerInvariant(),
                                  l_sOCS_UserPresenceStatusBusy);
                                break;
                            case "dnd":
                                AddStatus(
                                  true,
                                  PresenceManagement31.UserStatus.OCS_DoNotDisturb.ToString().ToLowerInvariant(),
                                  l_sOCS_UserPresenceStatusDoNotDisturb);
                                break;
                            case "inacall":
                                AddStatus(
                                    true,
                                    PresenceManagement31.UserStatus.OCS_InACall.ToString().ToLowerInvariant(),
                                    l_sOCS_UserPresenceStatusInACall);
                                break;
                            // While Lync sync is on, nothing is added for offline, and
                            // m_statusUnavailable keeps whatever it held before.
                            case "offline":
                                // this Status will not display when Lync is Connected
                                if (!SyncLyncStatus)
                                    m_statusUnavailable = AddStatus(
                                      false,
                                      PresenceManagement31.UserStatus.OCS_AppearOffline.ToString().ToLowerInvariant(),
                                      l_sOCS_UserPresenceStatusAppearOffline);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                // An unknown mode adds nothing, and the status list stays empty after the flush.
                default:
                    Failure.DoDevelopmentRequest("Unknown DeploymentMode = " + DeploymentMode.ToString());
                    break;
            }
            Trace.TWL("SetUserPresenceStates", DeploymentMode);
        }

        /// <summary>
        /// Writes the UTC offset for the contact whose SymUserId custom field equals sId. Nothing
        /// is written when no contact or more than one contact matches.
        /// </summary>
        private void SetUserTimeZone(string sId, string sTimeZone)
        {
            Trace.TWE("SetUserTimeZone", "Id = '" + sId + "' - TimeZone = '" + sTimeZone + "'");

            Contact[] vcontacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);
            switch (vcontacts.Length)
            {
                case 0:
                    Trace.TWL("SetTimeZoneCustomField", "None contact was found");
                    break;
                case 1:
                    // The value is the offset text from GetDeltaTimeZone, and it is empty when the
                    // zone name is unknown.
                    vcontacts[0].CustomFields.Set("TimeZone", GetDeltaTimeZone(sTimeZone));
                    Trace.TWL("SetTimeZoneCustomField", "TimeZone was set");
                    break;
                default:
                    Trace.TWL("SetTimeZoneCustomField", "Multiple (" + vcontacts.Length.ToString() + ") contacts were found");
                    break;
            }

        }

        /// <summary>
        /// Removes the TimeZone field from the single contact matching sId. The same rule as in
        /// SetUserTimeZone applies: zero or several matches change nothing.
        /// </summary>
        private void RemoveUserTimeZone(string sId)
        {
            Trace.TWE("RemoveUserTimeZone", "Id = '" + sId + "'");

            Contact[] vcontacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);
            switch (vcontacts.Length)
            {
                case 0:
                    Trace.TWL("RemoveUserTimeZone", "None contact was found");
                    break;
                case 1:
                    // Checked first, so a contact without the field is left as it is.
                    if (vcontacts[0].CustomFields.ContainsKey("TimeZone"))
                    {
                        vcontacts[0].CustomFields.Remove("TimeZone");
                    }
                    Trace.TWL("RemoveUserTimeZone", "TimeZone was removed");
                    break;
                default:
                    Trace.TWL("RemoveUserTimeZone", "Multiple (" + vcontacts.Length.ToString() + ") contacts were found");
                    break;
            }

        }


        /// <summary>
        /// Returns the zone's UTC offset at the current local time as TimeSpan text, so daylight
        /// saving applies as it stands now. One hour gives "01:00:00" and minus five hours gives
        /// "-05:00:00". An unknown zone or an error in the lookup gives an empty string.
        /// </summary>
        private string GetDeltaTimeZone(string sTimeZone)
        {
            Trace.TWE("GetDeltaTimeZone", "TimeZone = '" + sTimeZone + "'");

            try
            {
                TzTimeZone timezone = TzTimeZone.GetTimeZone(sTimeZone);
                if (timezone != null)
                {
                    // The offset is taken for the current moment, so the same zone can yield a
                    // different text before and after a daylight-saving change.
                    TimeSpan dts_offset = timezone.GetUtcOffset(TzTimeZone.CurrentTimeZone.Now.DateTimeLocal);
                    Trace.TWL("GetTimeZoneDelta", dts_offset);
                    return dts_offset.ToString();
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e, "GetDeltaTimeZone");
            }
            Trace.TWL("GetDeltaTimeZone", "");
            return "";
        }

        /// <summary>
        /// Sets OwnStatus to the status whose id is the lower-case name of eUserStatus, and leaves
        /// it unchanged when nothing matches. If eUserStatus is Unavailable, a status that does not
        /// match makes it use Unknown when the profile turns that on, and Away otherwise.
        /// </summary>
        private void DoOwnStatus(PresenceManagement31.UserStatus eUserStatus)
        {
            // Ids are built the same way in SetUserPresenceStates, for example OCS_Busy gives
            // ocs_busy, so a plain comparison finds the entry.
            string sSearchId = eUserStatus.ToString().ToLowerInvariant();
            foreach (Siemens.OptiClient.PresenceService.Status status in Statuses)
            {
                if (status.Id == sSearchId)
                {
                    OwnStatus = status;
                    break;
                }
                string sOffline = PresenceManagement31.UserStatus.Unavailable.ToString().ToLowerInvariant();
                if (sSearchId == sOffline)
                {
                    // Unknown is only offered when the profile turns it on, and
                    // SetUserPresenceStates then added it.
                    if (userProfiles.UsePresenceUnknown)
                    {
                        string sUnknown = PresenceManagement31.UserStatus.Unknown.ToString().ToLowerInvariant();
                        foreach (Siemens.OptiClient.PresenceService.Status unknownStatus in Statuses)
                        {
                            if (userProfiles.UsePresenceUnknown && unknownStatus.Id == sUnknown)
                            {
                                OwnStatus = unknownStatus;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Without Unknown, Away stands in for the offline state.
                        string sArea = PresenceManagement31.UserStatus.Away.ToString().ToLowerInvariant();
                        foreach (Siemens.OptiClient.PresenceService.Status awayStatus in Statuses)
                        {
                            if (awayStatus.Id == sArea)
                            {
                                OwnStatus = awayStatus;
                                return;
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Services
        /// <summary>
        /// Sends a new time zone for the own user to the server. Unlike the status methods, it does
        /// not check Connected first.
        /// </summary>
        public void OverrideUserTimeZone(string sTimeZone)
        {
            Trace.TWE("OverrideUserTimeZone", "TimeZone = '" + sTimeZone + "'");
            if (m_managementPresence == null)
            {
                Trace.TWL("OverrideUserTimeZone", "m_managementPresence == null");
            }
            else
            {
                m_managementPresence.OverrideUserTimeZone(_servletConnectorService.MyOwnUserId, sTimeZone);
                Trace.TWL("OverrideUserTimeZone");
            }
        }
        /// <summary>
        /// Sends the status to the server only if the server offers the matching state. Each
        /// offered name goes through GetStatusByString and is compared with the enum taken from
        /// status.Id. For example, in OCS mode the id ocs_busy gives OCS_Busy, and the offered name
        /// busy also maps to OCS_Busy, so the status is sent. On success OwnStatus is set at once,
        /// without waiting for the server event. status must not be null, because its Id is read
        /// first.
        /// </summary>
        public override ResultArgs ChangeOwnStatus(Siemens.OptiClient.PresenceService.Status status)
        {
            Trace.TWE("ChangeOwnStatus", "Status = '" + status.Id + "'");

            // The default result covers a missing or disconnected management object.
            ResultArgs result = new ResultArgs("The server is not connected.");
            if (m_managementPresence != null)
            {
                if (m_managementPresence.Connected)
                {
                    PresenceManagement31.UserStatus userStatusChosen = GetStatusByString(status.Id);

                    System.Collections.Generic.List<string> availableUserPresenceStates = m_managementPresence.GetAvailablePresenceStates().ToList<string>();
                    string presenceStateChosen = (PresenceHelper.GetPresenceStateByStatus(userStatusChosen)).ToString().ToLowerInvariant();

                    bool stateAvailable = false;
                    foreach (string availableUserPresenceState in availableUserPresenceStates)
                    {
                        // An offered name that the current mode does not know maps to Unknown or
                        // Undefined, and each such name raises a development request on every
                        // call.
                        if (GetStatusByString(availableUserPresenceState).Equals(userStatusChosen))
                        {
                            result = SetPresenceUserStatus(_servletConnectorService.MyOwnUserId, userStatusChosen);
                            stateAvailable = true;
                            break;
                        }
                    }
                    if (!stateAvailable)
                    {
                        // Rejected locally without any server call.
                        result = new ResultArgs("tried to set unavailable presence state");
                    }

                    if (result.Successful)
                    {
                        // Set here as well as by the server event, so OwnStatus changes even if no
                        // event follows.
                        OwnStatus = status;
                    }
                }
            }

            Trace.TWL("ChangeOwnStatus", result);
            return result;
        }

        /// <summary>
        /// Sends the free-form note for the own user and stores it locally once the server accepts
        /// it. It fails with the not-connected result when the management object is missing or
        /// disconnected.
        /// </summary>
        public override ResultArgs ChangeOwnAdditionalText(string sAdditionalText)
        {
            Trace.TWE("ChangeOwnAdditionalText", "AdditionalText = '" + sAdditionalText + "'");

            ResultArgs result = new ResultArgs("The server is not connected.");
            if (m_managementPresence != null)
            {
                if (m_managementPresence.Connected)
                {
                    result = SetOwnAdditionalText(_servletConnectorService.MyOwnUserId, sAdditionalText);

                    if (result.Successful)
                    {
                        OwnAdditionalText = sAdditionalText;
                    }
                }
            }

            Trace.TWL("ChangeOwnAdditionalText", result);
            return result;
        }

        protected override bool SubscribePresenceStatus(string sId)
        {
            if (Trace.Active) Trace.TWE("SubscribePresenceStatus", Id);

            bool result = false;
            try
            {
                if (m_managementPresence != null)
                {
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("SubscribePresenceStatus", result);
            }

            return result;
        }
        #endregion

        #region Events
        /// <summary>
        /// Maps a status id or server state name to the enum for the current mode, ignoring case;
        /// the input must not be null. The normal modes accept the plain name, the osc_ form and
        /// dnd. OCS mode accepts the ocs_ form and plain names, but not a plain donotdisturb.
        /// Unknown text raises a development request and returns Unknown in the normal modes and
        /// Undefined in OCS mode.
        /// </summary>
        public PresenceManagement31.UserStatus GetStatusByString(string sUserStatus)
        {
            switch (m_eDeploymentMode)
            {
                case PresenceManagement31.DeploymentMode.Normal:
                case PresenceManagement31.DeploymentMode.Undefined:
                case PresenceManagement31.DeploymentMode.NotOfflineSupported:
                    {
                        switch (sUserStatus.ToLowerInvariant())
                        {
                            case "osc_donotdisturb":
                            case "donotdisturb":
                            case "dnd":
                                return PresenceManagement31.UserStatus.Donotdisturb;
                            case "osc_berightback":
                            case "berightback":
                                return PresenceManagement31.UserStatus.BeRightBack;
                            case "osc_unavailable":
                            case "unavailable":
                                return PresenceManagement31.UserStatus.Unavailable;
                            case "osc_away":
                            case "away":
                                return PresenceManagement31.UserStatus.Away;
                            case "osc_busy":
                            case "busy":
                                return PresenceManagement31.UserStatus.Busy;
                            case "osc_inmeeting":
                            case "inmeeting":
                                return PresenceManagement31.UserStatus.InMeeting;
                            case "osc_available":
                            case "available":
                                return PresenceManagement31.UserStatus.Available;
                            case "osc_inacall":
                            case "inacall":
                                return PresenceManagement31.UserStatus.InACall;
                            // Only the osc_ form maps to Unknown; a plain unknown falls to the
                            // default, which also returns Unknown.
                            case "osc_unknown":
                                return PresenceManagement31.UserStatus.Unknown;
                            default:
                                Failure.DoDevelopmentRequest("Unknown UserStatus = " + sUserStatus);
                                return PresenceManagement31.UserStatus.Unknown;
                        }

                    }
                // Every name is unknown in Sametime mode.
                case PresenceManagement31.DeploymentMode.Sametime:
                    {
                        Failure.DoDevelopmentRequest("Unknown UserStatus = " + sUserStatus);
                        return PresenceManagement31.UserStatus.Unknown;
                    }
                case PresenceManagement31.DeploymentMode.OCS:
                    {
                        switch (sUserStatus.ToLowerInvariant())
                        {
                            case "ocs_donotdisturb":
                            case "dnd":
                                return PresenceManagement31.UserStatus.OCS_DoNotDisturb;
                            case "ocs_berightback":
                            case "berightback":
                                return PresenceManagement31.UserStatus.OCS_BeRightBack;
                            case "ocs_appearoffline":
                            case "appearoffline":
                                return PresenceManagement31.UserStatus.OCS_AppearOffline;
                            case "ocs_busy":
                            case "busy":
                                return PresenceManagement31.UserStatus.OCS_Busy;
                            case "ocs_away":
                            case "away":
                                return PresenceManagement31.UserStatus.OCS_Away;
                            case "ocs_available":
                            case "available":
                                return PresenceManagement31.UserStatus.OCS_Available;
                            case "ocs_inacall":
                            case "inacall":
                                return PresenceManagement31.UserStatus.OCS_InACall;
                            default:
                                Failure.DoDevelopmentRequest("Unknown UserStatus = " + sUserStatus);
                                return PresenceManagement31.UserStatus.Undefined;
                        }
                    }
            }
            // Reached only for modes the switch does not list.
            Failure.DoDevelopmentRequest("Unknown UserStatus = " + sUserStatus);
            return PresenceManagement31.UserStatus.Unknown;
        }

        /// <summary>
        /// The reverse mapping for an integer: it is cast to the enum and the prefixed id returned,
        /// osc_ in the normal modes and ocs_ in OCS mode. For example, Busy gives osc_busy, which
        /// GetStatusByString maps back to Busy. A value outside the table gives an empty string and
        /// a development request.
        /// </summary>
        public string GetStringById(int userStatus)
        {
            Trace.TWE("GetStringById", "userStatus = " + userStatus + " - deploymentMode = " + m_eDeploymentMode);

            switch (m_eDeploymentMode)
            {
                case PresenceManagement31.DeploymentMode.Normal:
                case PresenceManagement31.DeploymentMode.Undefined:
                case PresenceManagement31.DeploymentMode.NotOfflineSupported:
                    {
                        switch ((PresenceManagement31.UserStatus)userStatus)
                        {
                            case PresenceManagement31.UserStatus.Donotdisturb:
                                return "osc_donotdisturb";
                            case PresenceManagement31.UserStatus.BeRightBack:
                                return "osc_berightback";
                            case PresenceManagement31.UserStatus.Away:
                                return "osc_away";
                            case PresenceManagement31.UserStatus.Unavailable:
                                return "osc_unavailable";
                            case PresenceManagement31.UserStatus.Busy:
                                return "osc_busy";
                            case PresenceManagement31.UserStatus.InMeeting:
                                return "osc_inmeeting";
                            case PresenceManagement31.UserStatus.Available:
                                return "osc_available";
                            case PresenceManagement31.UserStatus.InACall:
                                return "osc_inacall";
                            default:
                                Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus);
                                return "";
                        }
                    }
                case PresenceManagement31.DeploymentMode.Sametime:
                    {
                        Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus);
                        return "";
                    }
                case PresenceManagement31.DeploymentMode.OCS:
                    {
                        switch ((PresenceManagement31.UserStatus)userStatus)
                        {
                            case PresenceManagement31.UserStatus.OCS_DoNotDisturb:
                                return "ocs_donotdisturb";
                            case PresenceManagement31.UserStatus.OCS_BeRightBack:
                                return "ocs_berightback";
                            case PresenceManagement31.UserStatus.OCS_AppearOffline:
                                return "ocs_appearoffline";
                            case PresenceManagement31.UserStatus.OCS_Busy:
                                return "ocs_busy";
                            case PresenceManagement31.UserStatus.OCS_Away:
                                return "ocs_away";
                            case PresenceManagement31.UserStatus.OCS_Available:
                                return "ocs_available";
                            case PresenceManagement31.UserStatus.OCS_InACall:
                                return "ocs_inacall";
                            default:
                                Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus);
                                return "";
                        }
                    }
            }
            Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus);
            return "";
        }

        /// <summary>
        /// Forwards to the management object when it exists and is connected, and otherwise returns
        /// the not-connected result. An exception becomes a failed result that carries it, and is
        /// also reported.
        /// </summary>
        private ResultArgs SetPresenceUserStatus(string sPresentity, PresenceManagement31.UserStatus eUserStatus)
        {
            Trace.TWE("SetPresenceUserStatus", "Presentity = '" + sPresentity + "' - UserStatus = '" + eUserStatus.ToString() + "'");

            ResultArgs result = new ResultArgs("The server is not connected.");
            try
            {
                if (m_managementPresence != null)
                {
                    if (m_managementPresence.Connected)
                    {
                        result = m_managementPresence.SetUserPresenceStatus(sPresentity, eUserStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                result = new ResultArgs(ex);
                Failure.DoException(ex);
            }
            return result;
        }

        /// <summary>
        /// Like SetPresenceUserStatus, but an exception is only reported; the result then stays the
        /// not-connected one.
        /// </summary>
        private ResultArgs SetOwnAdditionalText(string sPresentity, string sAdditionalText)
        {
            ResultArgs result = new ResultArgs("The server is not connected");
            try
            {
                if (m_managementPresence != null)
                {
                    if (m_managementPresence.Connected)
                    {
                        result = m_managementPresence.OverrideUserFreeFormNote(sPresentity, sAdditionalText);
                    }
                }

            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
            return result;
        }


        /// <summary>
        /// Handles presence events from the connector and uses only events for the own user, with
        /// the id compared case-insensitively. Without a user presence value the event is ignored,
        /// and a missing combined presence falls back to the user presence. The user presence sets
        /// OwnStatus, the combined one drives the Lync sync, and the softphone DND feature is set
        /// to match.
        /// </summary>
        private void ServletConnectorService_UserPresenceChanged(object sender, UserPresenceChangedEventArgs e)
        {
            if (Trace.Active) Trace.TWE("ServletConnectorService_UserPresenceChanged");

            if (e.UserPresenceChanged != null)
            {
                if (e.UserPresenceChanged.NewState != null)
                {
                    if (String.Compare(e.UserPresenceChanged.Presenceuid, _servletConnectorService.MyOwnUserId, true) == 0)
                    {
                        // Without a management object the event cannot be mapped, so it is kept
                        // for InitializeUserStatus to replay.
                        if (m_managementPresence != null)
                        {
                            UserPresenceState.PresenceState userPresence;
                            UserPresenceState.PresenceState combinedPresence;
                            if (e.UserPresenceChanged.NewState.UserPresence != null && e.UserPresenceChanged.NewState.UserPresence.State.HasValue)
                            {
                                userPresence = e.UserPresenceChanged.NewState.UserPresence.State.Value;
                                // Example: user presence Available with no combined value gives
                                // Available for both.
                                if (e.UserPresenceChanged.NewState.CombinedPresence != null && e.UserPresenceChanged.NewState.CombinedPresence.State.HasValue)
                                {
                                    combinedPresence = e.UserPresenceChanged.NewState.CombinedPresence.State.Value;
                                }
                                else
                                {
                                    combinedPresence = userPresence;
                                }
                            }
                            else
                            {
                                if (Trace.Active) Trace.TWL("ServletConnectorService_UserPresenceChanged");
                                return;
                            }
                            // When the status moves from a meeting to Available, a screen saver or
                            // lock that is still active is applied again, so the status goes on to
                            // be-right-back instead of staying available. Lync is synced only when
                            // neither is active.
                            if (userPresence == UserPresenceState.PresenceState.Available && IsCurrentStatusInMeeting())
                            {
                                Trace.TW("ServletConnectorService_UserPresenceChanged 1", userPresence.ToString());
                                DoOwnStatus(m_managementPresence.GetStatusByPresenceState(userPresence));
                                if (_screenSaverRunning)
                                {
                                    SwitchUserPresenceStatus(PresenceChangeType.ScreenSaver);
                                }
                                else if (_sessionLocked)
                                {
                                    SwitchUserPresenceStatus(PresenceChangeType.SessionLock);
                                }
                                else
                                {
                                    Trace.TW("ServletConnectorService_UserPresenceChanged, _screenSaverRunning=false and _sessionLocked=false");
                                    if (SyncLyncStatus == true && _userStatusLync != null)
                                    {
                                        Trace.TW("ServletConnectorService_UserPresenceChanged", "SynchronizeLyncWithUCStatus");
                                        // Stored before the sync, because
                                        // SynchronizeLyncWithUCStatus reads the state from this
                                        // field.
                                        m_ownCombinedPresenceState = m_managementPresence.GetStatusByPresenceState(combinedPresence);
                                        SynchronizeLyncWithUCStatus();
                                    }
                                }
                            }
                            else
                            {
                                Trace.TW("ServletConnectorService_UserPresenceChanged 2", userPresence.ToString());
                                DoOwnStatus(m_managementPresence.GetStatusByPresenceState(userPresence));
                                if (SyncLyncStatus == true && _userStatusLync != null)
                                {
                                    Trace.TW("ServletConnectorService_UserPresenceChanged 3", "SynchronizeLyncWithUCStatus");
                                    m_ownCombinedPresenceState = m_managementPresence.GetStatusByPresenceState(combinedPresence);
                                    SynchronizeLyncWithUCStatus();
                                }
                            }
                            // Invoke is called only when the feature's Checked state differs from
                            // whether the server reports Dnd; for example, a server Dnd with the
                            // feature unchecked invokes it once.
                            if (_softphoneDnd != null)
                            {
                                bool doNotDisturb = userPresence == UserPresenceState.PresenceState.Dnd;
                                if (doNotDisturb != _softphoneDnd.Checked)
                                {
                                    _softphoneDnd.Invoke();
                                }
                            }
                        }
                        else
                        {
                            // Only the latest early event is kept for replay.
                            m_lastOwnPresenceChange = e;
                        }
                    }
                }
            }
            if (Trace.Active) Trace.TWL("ServletConnectorService_UserPresenceChanged");
        }

        /// <summary>
        /// Catches a DND feature that appears after Start has searched the feature list.
        /// </summary>
        private void DeviceFeature_FeatureAdded(object sender, DeviceFeatureEventArgs e)
        {
            if (e.Feature.Id == DeviceState.Features.DND.ToString())
            {
                _softphoneDnd = e.Feature;
            }
        }

        /// <summary>
        /// Ignored while Lync sync is on. Otherwise it records the screen saver and lets the screen
        /// saver path move an available status to be-right-back.
        /// </summary>
        public override void ScreenSaverSwitchedOn()
        {
            if (!SyncLyncStatus)
            {
                Trace.TWE("ScreenSaverSwitchedOn");
                _screenSaverRunning = true;
                SwitchUserPresenceStatus(PresenceChangeType.ScreenSaver);
                Trace.TWL("ScreenSaverSwitchedOn");
            }
        }

        /// <summary>
        /// Without Lync sync, the screen saver path restores the status it changed. With Lync sync
        /// and a call going on, Lync is set to Free first, and one second later the screen saver
        /// path finds _changedDueToScreenSaver and _inACall and switches the own status to busy.
        /// </summary>
        public override void ScreenSaverSwitchedOff()
        {
            if (!SyncLyncStatus)
            {
                Trace.TWE("ScreenSaverSwitchedOff");
                _screenSaverRunning = false;
                SwitchUserPresenceStatus(PresenceChangeType.ScreenSaver);
                Trace.TWL("ScreenSaverSwitchedOff");
            }
            if ((SyncLyncStatus) && (_inACall))
            {
                Trace.TWE("ScreenSaverSwitchedOff");

                _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free);
                _screenSaverRunning = false;
                _changedDueToScreenSaver = true;
                _timerToSendToBusyInACallAfterScreenSaverSwitchedOff.Start();
                Trace.TWL("ScreenSaverSwitchedOff");
            }
        }

        /// <summary>
        /// Ignored while Lync sync is on. Otherwise it records the lock and lets the lock path move
        /// an available status to be-right-back.
        /// </summary>
        public override void WindowsSessionLocked()
        {
            if (!SyncLyncStatus)
            {
                Trace.TWE("WindowsSessionLocked");
                _sessionLocked = true;
                SwitchUserPresenceStatus(PresenceChangeType.SessionLock);
                Trace.TWL("WindowsSessionLocked");
            }
        }

        /// <summary>
        /// Without Lync sync, the lock path restores the status it changed. With Lync sync and a
        /// call going on, Lync is set to Free and the unlock timer runs the lock path one second
        /// later, which finds the call and switches to busy.
        /// </summary>
        public override void WindowsSessionUnlocked()
        {
            if (!SyncLyncStatus)
            {
                Trace.TWE("WindowsSessionUnlocked");
                _sessionLocked = false;
                SwitchUserPresenceStatus(PresenceChangeType.SessionLock);
                Trace.TWL("WindowsSessionUnlocked");
            }
            if ((SyncLyncStatus) && (_inACall))
            {
                Trace.TWE("WindowsSessionUnlocked - SyncLyncStatus = true && _inACall == true");

                _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free);
                _sessionLocked = false;
                _changedDueToSessionLock = true;
                _timerToSendToBusyInACallAfterUnlocked.Start();
                Trace.TWL("WindowsSessionUnlocked - SyncLyncStatus = true && _inACall == true");
            }
        }

        /// <summary>
        /// Stop keeps the one-shot from firing again, then the lock path runs with the flags that
        /// the unlock handler set.
        /// </summary>
        private void _timerToSendToBusyInACallAfterUnlocked_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _timerToSendToBusyInACallAfterUnlocked.Stop();

            Trace.TWE("_timerToSendToBusyInACallAfterUnlocked_Elapsed - PresenceChangeType.SessionLock");
            SwitchUserPresenceStatus(PresenceChangeType.SessionLock);
            Trace.TWL("_timerToSendToBusyInACallAfterUnlocked_Elapsed - PresenceChangeType.SessionLock");
        }

        /// <summary>
        /// Same as the unlock timer, for the screen saver path.
        /// </summary>
        private void _timerToSendToBusyInACallAfterScreenSaverSwitchedOff_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _timerToSendToBusyInACallAfterScreenSaverSwitchedOff.Stop();

            Trace.TWE("_timerToSendToBusyInACallAfterScreenSaverSwitchedOff_Elapsed - PresenceChangeType.ScreenSaver");
            SwitchUserPresenceStatus(PresenceChangeType.ScreenSaver);
            Trace.TWL("_timerToSendToBusyInACallAfterScreenSaverSwitchedOff_Elapsed - PresenceChangeType.ScreenSaver");
        }

        /// <summary>
        /// Marks a call, sets Lync to Busy/OnThePhone and sends the matching converted state to the
        /// server.
        /// </summary>
        private void _timerToSendToBusyInACallAfterAway_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            _timerToSendToBusyInACallAfterAway.Stop();

            Trace.TWE("_timerToSendToBusyInACallAfterAway_Elapsed - PresenceChangeType.ScreenSaver");

            _inACall = true;
            _changedDueToInACall = true;
            _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone);
            ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone)));
            Trace.TWL("_timerToSendToBusyInACallAfterAway_Elapsed - PresenceChangeType.ScreenSaver");

        }

        /// <summary>
        /// Unlike the screen saver and lock handlers, this runs whether or not Lync sync is on.
        /// </summary>
        public override void WindowsSessionSuspended()
        {
            Trace.TWE("WindowsSessionSuspended");
            _systemSuspended = true;
            SwitchUserPresenceStatus(PresenceChangeType.SystemSuspend);
            Trace.TWL("WindowsSessionSuspended");
        }

        /// <summary>
        /// The resume path restores only a status the suspend changed, and only while it is still
        /// away or unavailable.
        /// </summary>
        public override void WindowsSessionResumed()
        {
            Trace.TWE("WindowsSessionResumed");
            _systemSuspended = false;
            SwitchUserPresenceStatus(PresenceChangeType.SystemSuspend);
            Trace.TWL("WindowsSessionResumed");
        }

        /// <summary>
        /// Marks a call and runs the call path. That path switches to busy only while a phone
        /// connection is up, the status is available and Lync is not FreeIdle.
        /// </summary>
        public void SwitchToBusyStatus()
        {
            Trace.TWE("SwitchToBusyStatus");
            _inACall = true;
            SwitchUserPresenceStatus(PresenceChangeType.InACall);
            Trace.TWL("SwitchToBusyStatus");
        }

        /// <summary>
        /// Clears the call mark and runs the call path, which restores the status once no phone
        /// connection is counted any more.
        /// </summary>
        public void SwitchBackFromBusyStatus()
        {
            Trace.TWE("SwitchBackFromBusyStatus");
            _inACall = false;
            SwitchUserPresenceStatus(PresenceChangeType.InACall);
            Trace.TWL("SwitchBackFromBusyStatus");
        }

        /// <summary>
        /// The triggers that SwitchUserPresenceStatus handles. None marks that no retry is waiting
        /// in _pendingChange.
        /// </summary>
        private enum PresenceChangeType
        {
            None,
            InACall,
            ScreenSaver,
            SessionLock,
            SystemSuspend,
            LyncSignedIn
        }

        /// <summary>
        /// The central state machine, run under _lock. A trigger moves an available status away, to
        /// busy for a call, to be-right-back for the screen saver or a lock and to away for a
        /// suspend, and it sets its _changedDueTo flag. When the trigger ends while its flag is
        /// set, the status is restored to what the triggers still active call for. Only restores
        /// are retried later, and a trigger that arrives while a retry is pending is dropped.
        /// </summary>
        private void SwitchUserPresenceStatus(PresenceChangeType presenceChangeType)
        {
            Trace.TWE("SwitchUserPresenceStatus", presenceChangeType);
            lock (_lock)
            {
                if (_pendingChange == PresenceChangeType.None)
                {
                    // Until Start has made the service Available, a trigger goes to
                    // RunSwitchUserPresenceStatusLater, which keeps only restores.
                    if (State == States.Available)
                    {
                        switch (presenceChangeType)
                        {
                            case PresenceChangeType.InACall:
                                Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall 1", presenceChangeType);

                                // This case checks the real phone connections through
                                // IsThereConnection instead of _inACall, so the same trigger both
                                // starts and ends the busy phase.
                                if (IsThereConnection() == true)
                                {
                                    Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - true 2", presenceChangeType);

                                    // An available status is only replaced while Lync is not
                                    // FreeIdle.
                                    if (IsCurrentStatusAvailable() && !IsLyncInactive())
                                    {
                                        if (SwitchToBusy().Successful)
                                        {
                                            _changedDueToInACall = true;
                                        }
                                    }
                                }
                                else
                                {
                                    Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - false 3", presenceChangeType);

                                    if (_changedDueToInACall) Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - _changedDueToInACall = true  3.1", _changedDueToInACall.ToString());
                                    if (IsCurrentStatusBusy()) Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - IsCurrentStatusBusy() = true  3.2", IsCurrentStatusBusy().ToString());

                                    // Restores only a status this path set, whether it is still
                                    // busy or was made available in the meantime. A screen saver
                                    // or lock that is still active takes over the flag, and the
                                    // status becomes be-right-back instead of available.
                                    if (_changedDueToInACall && (IsCurrentStatusBusy() || IsCurrentStatusAvailable()))
                                    {
                                        Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - false - _changedDueToInACall && IsCurrentStatusBusy() - 4", presenceChangeType);

                                        if (_screenSaverRunning)
                                        {
                                            if (SwitchToBeRightBack().Successful)
                                            {
                                                _changedDueToInACall = false;
                                                _changedDueToScreenSaver = true;
                                            }
                                            else
                                            {
                                                // A failed restore is queued;
                                                // RunSwitchUserPresenceStatusLater accepts it
                                                // because the call has ended and the flag is still
                                                // set.
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                        else if (_sessionLocked)
                                        {
                                            if (SwitchToBeRightBack().Successful)
                                            {
                                                _changedDueToInACall = false;
                                                _changedDueToSessionLock = true;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                        else
                                        {
                                            Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - false - if (SwitchToAvailable().Successful) - 5", presenceChangeType);

                                            if (SwitchToAvailable().Successful)
                                            {
                                                Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - false - if (SwitchToAvailable().Successful) = true - 6", presenceChangeType);
                                                _changedDueToInACall = false;
                                            }
                                            else
                                            {
                                                Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.InACall - false - if (SwitchToAvailable().Successful) = false - 6", presenceChangeType);
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Example without Lync sync: the screen saver starts while the status
                            // is available, giving be-right-back and _changedDueToScreenSaver. A
                            // lock then changes nothing, since the status is not available. When
                            // the screen saver stops, the flag moves to the lock and the status
                            // stays. Unlocking then makes the status available again.
                            case PresenceChangeType.ScreenSaver:
                                if (_screenSaverRunning)
                                {
                                    if (IsCurrentStatusAvailable())
                                    {
                                        if (SwitchToBeRightBack().Successful)
                                        {
                                            _changedDueToScreenSaver = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (_changedDueToScreenSaver)
                                    {
                                        // The lock is still on, so there is no server call; the
                                        // lock now owns the be-right-back status.
                                        if (_sessionLocked)
                                        {
                                            _changedDueToScreenSaver = false;
                                            _changedDueToSessionLock = true;
                                        }
                                        else if (_inACall)
                                        {
                                            // A call still running brings back busy, and the call
                                            // flag takes over.
                                            if (SwitchToBusy().Successful)
                                            {
                                                _changedDueToInACall = true;
                                                _changedDueToScreenSaver = false;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                        else
                                        {
                                            if (SwitchToAvailable().Successful)
                                            {
                                                _changedDueToScreenSaver = false;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                    }
                                }
                                break;
                            // Same pattern as the screen saver, except that unlocking does not
                            // check for a running screen saver.
                            case PresenceChangeType.SessionLock:
                                if (_sessionLocked)
                                {
                                    if (IsCurrentStatusAvailable())
                                    {
                                        if (SwitchToBeRightBack().Successful)
                                        {
                                            _changedDueToSessionLock = true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (_changedDueToSessionLock)
                                    {
                                        if (_inACall)
                                        {
                                            if (SwitchToBusy().Successful)
                                            {
                                                _changedDueToInACall = true;
                                                _changedDueToSessionLock = false;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                        else
                                        {
                                            if (SwitchToAvailable().Successful)
                                            {
                                                _changedDueToSessionLock = false;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                    }
                                }
                                break;
                            // A suspend also takes over a be-right-back that the screen saver or
                            // lock set, and clears their flags. On resume, a status still away or
                            // unavailable goes back to be-right-back if the screen saver or lock
                            // is active, and to available otherwise; a call is not considered
                            // here.
                            case PresenceChangeType.SystemSuspend:
                                if (_systemSuspended)
                                {
                                    // The screen saver flag alone is enough, while the lock flag
                                    // also needs the status to still be be-right-back.
                                    if (IsCurrentStatusAvailable() || _changedDueToScreenSaver || (_changedDueToSessionLock && IsCurrentStatusBeRightBack()))
                                    {
                                        if (SwitchToAway().Successful)
                                        {
                                            _changedDueToScreenSaver = false;
                                            _changedDueToSessionLock = false;
                                            _changedDueToSystemSuspend = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // IsCurrentStatusUnavailable counts away as well, so the away
                                    // set by the suspend qualifies.
                                    if (_changedDueToSystemSuspend && IsCurrentStatusUnavailable())
                                    {
                                        if (_screenSaverRunning)
                                        {
                                            if (SwitchToBeRightBack().Successful)
                                            {
                                                _changedDueToScreenSaver = true;
                                                _changedDueToSystemSuspend = false;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                        else if (_sessionLocked)
                                        {
                                            if (SwitchToBeRightBack().Successful)
                                            {
                                                _changedDueToSessionLock = true;
                                                _changedDueToSystemSuspend = false;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                        else
                                        {
                                            if (SwitchToAvailable().Successful)
                                            {
                                                _changedDueToSystemSuspend = false;
                                            }
                                            else
                                            {
                                                RunSwitchUserPresenceStatusLater(presenceChangeType);
                                            }
                                        }
                                    }
                                }
                                break;
                            // With a phone connection and an own busy status, busy is sent again
                            // and Lync is set to Busy/OnThePhone; otherwise the server state is
                            // pushed to Lync.
                            case PresenceChangeType.LyncSignedIn:
                                {
                                    if (IsThereConnection() == true && OwnStatus.Id != null && OwnStatus.Id.ToLowerInvariant().Contains("_busy"))
                                    {
                                        Trace.TW("SwitchUserPresenceStatus - PresenceChangeType.LyncSignedIn - ", presenceChangeType);
                                        if (SwitchToBusy().Successful)
                                        {
                                            _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone);
                                        }
                                    }
                                    else
                                    {
                                        SynchronizeLyncWithUCStatus();
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        RunSwitchUserPresenceStatusLater(presenceChangeType);
                    }
                    Trace.TW("SwitchUserPresenceStatus - inACall: " + _inACall + ", changedDueToInACall: " + _changedDueToInACall);
                    Trace.TW("SwitchUserPresenceStatus - screenSaverRunning: " + _screenSaverRunning + ", changedDueToScreenSaver: " + _changedDueToScreenSaver);
                    Trace.TW("SwitchUserPresenceStatus - sessionLocked: " + _sessionLocked + ", changedDueToSessionLock: " + _changedDueToSessionLock);
                    Trace.TW("SwitchUserPresenceStatus - systemSuspended: " + _systemSuspended + ", changedDueToSystemSuspend: " + _changedDueToSystemSuspend);
                }
                else
                {
                    // The trigger is dropped; its flag has already been updated by the caller, and
                    // the pending retry will read that value.
                    Trace.TW("SwitchUserPresenceStatus - There is a pending change.");
                }
            }
            Trace.TWL("SwitchUserPresenceStatus", presenceChangeType);
        }

        /// <summary>
        /// Lync counts as inactive only while its availability is FreeIdle.
        /// </summary>
        private bool IsLyncInactive()
        {
            Trace.TWE("IsLyncInactive");
            Microsoft.Lync.Model.ContactAvailability currentAvailability = _userStatusLync.GetLyncAvailability();
            if (currentAvailability == Microsoft.Lync.Model.ContactAvailability.FreeIdle)
            {
                Trace.TW("IsLyncInactive - TRUE");
                return true;
            }

            Trace.TWL("IsLyncInactive - FALSE");
            return false;
        }

        /// <summary>
        /// True when at least one audio connection exists and at least one connection is active, on
        /// hold, connecting, ringing or incoming without carrying a TeamPickUp command. Terminated
        /// connections and other states do not count.
        /// </summary>
        private bool IsThereConnection()
        {
            Trace.TW("IsThereConnection - AudioConnections.Length " + Siemens.OptiClient.Audio.AudioConnectionManager.AudioConnections.Length);

            if (Siemens.OptiClient.Audio.AudioConnectionManager.AudioConnections.Length >= 1)
            {
                foreach (Connection connection in ConnectionManager.Connections)
                {
                    Trace.TW("IsThereConnection - CALL PICKUP " + connection.State.ToString());
                    if ((connection != null) && (!connection.CommandManager.ContainsKey("TeamPickUp")) && ((connection.State == ConnectionState.Active) || (connection.State == ConnectionState.Hold) || (connection.State == ConnectionState.Connecting) || (connection.State == ConnectionState.Ringing) || (connection.State == ConnectionState.Incoming)))
                    {
                        return true;
                    }
                }
                // Audio connections exist, but none of the connections qualifies.
                return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Queues a retry only for restores: the trigger must have ended while its _changedDueTo
        /// flag is still set, for example SessionLock with _sessionLocked false and
        /// _changedDueToSessionLock true. Starts of a trigger are dropped, and so are calls made
        /// while another change is pending. When the service is not Available, the retry waits for
        /// the Connected event; otherwise it goes to the thread pool at once, so a restore the
        /// server rejects is tried again right away.
        /// </summary>
        private void RunSwitchUserPresenceStatusLater(PresenceChangeType presenceChangeType)
        {
            Trace.TWE("RunSwitchUserPresenceStatusLater - PresenceChangeType: 11111111111 " + presenceChangeType.ToString());
            if (_pendingChange == PresenceChangeType.None)
            {
                Trace.TW("RunSwitchUserPresenceStatusLater - PresenceChangeType: 1111111,55555555 " + presenceChangeType.ToString());

                if ((presenceChangeType == PresenceChangeType.InACall && !_inACall && _changedDueToInACall) ||
                    (presenceChangeType == PresenceChangeType.ScreenSaver && !_screenSaverRunning && _changedDueToScreenSaver) ||
                    (presenceChangeType == PresenceChangeType.SessionLock && !_sessionLocked && _changedDueToSessionLock) ||
                    (presenceChangeType == PresenceChangeType.SystemSuspend && !_systemSuspended && _changedDueToSystemSuspend))
                {
                    Trace.TW("RunSwitchUserPresenceStatusLater - PresenceChangeType: 22222222222 " + presenceChangeType.ToString());
                    // Stored before the dispatch, so SwitchUserPresenceStatus ignores other
                    // triggers until the retry has run.
                    _pendingChange = presenceChangeType;
                    if (!(State == States.Available))
                    {
                        // Hooked once per pending change; UserStatusService_Connected unhooks
                        // itself when it runs.
                        Connected += UserStatusService_Connected;
                        Trace.TW("RunSwitchUserPresenceStatusLater - PresenceChangeType: 3333333333333 " + presenceChangeType.ToString());
                    }
                    else
                    {
                        Trace.TW("RunSwitchUserPresenceStatusLater - PresenceChangeType: 444444444444444 " + presenceChangeType.ToString());
                        // The pool thread waits on _lock, which the current caller may still hold,
                        // and runs the retry once it is released.
                        ThreadPool.QueueUserWorkItem(SwitchUserPresenceStatus);
                    }
                }
            }
            Trace.TWL("RunSwitchUserPresenceStatusLater - PresenceChangeType: " + presenceChangeType.ToString());
        }

        /// <summary>
        /// Thread-pool entry point: it takes the pending type, clears _pendingChange so the main
        /// method accepts it, and runs it again. Reading and clearing happen before _lock is taken.
        /// </summary>
        private void SwitchUserPresenceStatus(object stateInfo)
        {
            if (_pendingChange != PresenceChangeType.None)
            {
                PresenceChangeType presenceChangeType = _pendingChange;
                _pendingChange = PresenceChangeType.None;
                SwitchUserPresenceStatus(presenceChangeType);
            }
        }

        /// <summary>
        /// Status ids are lower-case enum names such as "ocs_available". The check accepts the
        /// prefixed and the plain id, so both deployment modes match.
        /// </summary>
        private bool IsCurrentStatusAvailable()
        {
            return OwnStatus.Id != null && (OwnStatus.Id.ToLowerInvariant().Contains("_available") || OwnStatus.Id.ToLowerInvariant() == "available");
        }

        /// <summary>
        /// Accepts berightback and ocs_berightback.
        /// </summary>
        private bool IsCurrentStatusBeRightBack()
        {
            return OwnStatus.Id != null && (OwnStatus.Id.ToLowerInvariant().Contains("_berightback") || OwnStatus.Id.ToLowerInvariant() == "berightback");
        }

        /// <summary>
        /// Accepts busy and ocs_busy.
        /// </summary>
        private bool IsCurrentStatusBusy()
        {
            Trace.TW("IsCurrentStatusBusy - OwnStatus.Id: " + OwnStatus.Id);
            return OwnStatus.Id != null && (OwnStatus.Id.ToLowerInvariant().Contains("_busy") || OwnStatus.Id.ToLowerInvariant() == "busy");
        }

        /// <summary>
        /// Accepts inmeeting; SetUserPresenceStates adds it only in the normal modes.
        /// </summary>
        private bool IsCurrentStatusInMeeting()
        {
            return OwnStatus.Id != null && (OwnStatus.Id.ToLowerInvariant().Contains("_inmeeting") || OwnStatus.Id.ToLowerInvariant() == "inmeeting");
        }

        /// <summary>
        /// Away counts as unavailable too, so the resume path can restore from either.
        /// </summary>
        private bool IsCurrentStatusUnavailable()
        {
            if (OwnStatus.Id != null)
            {
                string ownStatusIdLowerInvariant = OwnStatus.Id.ToLowerInvariant();
                return ownStatusIdLowerInvariant.Contains("_unavailable") || ownStatusIdLowerInvariant.Contains("_away") || ownStatusIdLowerInvariant == "unavailable" || ownStatusIdLowerInvariant == "away";
            }

            return false;
        }

        /// <summary>
        /// Builds the available status for the current mode, ocs_available or available, and sends
        /// it through ChangeOwnStatus, which also checks that the server offers it. An exception
        /// gives null instead of a result.
        /// </summary>
        private ResultArgs SwitchToAvailable()
        {
            try
            {
                if (m_eDeploymentMode == PresenceManagement31.DeploymentMode.OCS)
                {
                    Trace.TW("SwitchToAvailable - Changing presence status to OCS_Available");
                    return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.OCS_Available.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusAvailable));
                }
                else
                {
                    Trace.TW("SwitchToAvailable - Changing presence status to OSC_Available");
                    return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.Available.ToString().ToLowerInvariant(), l_sUserPresenceStatusAvailable));
                }

            }
            catch
            {
                Trace.TW("SwitchToAvailable - return null - 111111111111111111111111111111111111111");
                return null;
            }
            finally
            {
                Trace.TW("SwitchToAvailable - finally - 2222222222222222222222222222222222222");
            }
        }

        /// <summary>
        /// Builds ocs_berightback or berightback and sends it through ChangeOwnStatus.
        /// </summary>
        private ResultArgs SwitchToBeRightBack()
        {
            if (m_eDeploymentMode == PresenceManagement31.DeploymentMode.OCS)
            {
                Trace.TW("SwitchToBeRightBack - Changing presence status to OCS_BeRightBack");
                return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.OCS_BeRightBack.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusBeRightBack));
            }
            else
            {
                Trace.TW("SwitchToBeRightBack - Changing presence status to OSC_BeRightBack");
                return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.BeRightBack.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusBeRightBack));
            }
        }

        /// <summary>
        /// Builds ocs_busy or busy and sends it through ChangeOwnStatus.
        /// </summary>
        private ResultArgs SwitchToBusy()
        {
            if (m_eDeploymentMode == PresenceManagement31.DeploymentMode.OCS)
            {
                Trace.TW("SwitchToBusy - Changing presence status to OCS_Busy");
                return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.OCS_Busy.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusBusy));
            }
            else
            {
                Trace.TW("SwitchToBusy - Changing presence status to OSC_Busy");
                return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.Busy.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusBusy));
            }
        }

        /// <summary>
        /// Builds ocs_away or away and sends it through ChangeOwnStatus; the suspend path uses it.
        /// </summary>
        private ResultArgs SwitchToAway()
        {
            if (m_eDeploymentMode == PresenceManagement31.DeploymentMode.OCS)
            {
                Trace.TW("SwitchToAway - Changing presence status to OCS_Away");
                return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.OCS_Away.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusAway));
            }
            else
            {
                Trace.TW("SwitchToAway - Changing presence status to OSC_Away");
                return ChangeOwnStatus(new Status("PridaLorUserStatus", true, PresenceManagement31.UserStatus.Away.ToString().ToLowerInvariant(), l_sUserPresenceStatusAway));
            }
        }

        /// <summary>
        /// Fires once: it unhooks itself and runs the pending change now that the service is
        /// connected.
        /// </summary>
        private void UserStatusService_Connected(object sender, System.EventArgs e)
        {
            Connected -= UserStatusService_Connected;
            if (_pendingChange != PresenceChangeType.None)
            {
                PresenceChangeType presenceChangeType = _pendingChange;
                _pendingChange = PresenceChangeType.None;
                SwitchUserPresenceStatus(presenceChangeType);
            }
        }

        /// <summary>
        /// Ends a DND that was kept because of a Lync presentation. When the last audio connection
        /// is gone and Lync is neither DND nor presenting, the own status is set to the converted
        /// Free/Free state and the marker is cleared. _WasInPresentation is only set after
        /// _userStatusLync was checked, so it is not null here.
        /// </summary>
        private void ConnectionManager_ConnectionRemoved(object sender, ConnectionEventArgs e)
        {
            if (e == null)
                return;

            Trace.TW("_WasInPresentation - TRUE?? - " + _WasInPresentation);
            if (_WasInPresentation == true)
            {
                if (Siemens.OptiClient.Audio.AudioConnectionManager.AudioConnections.Length == 0)
                {

                    Microsoft.Lync.Model.ContactAvailability currentAvailability = _userStatusLync.GetLyncAvailability();
                    LyncActivity currentActivity = _userStatusLync.GetLyncActivity();

                    if (!(currentAvailability == Microsoft.Lync.Model.ContactAvailability.DoNotDisturb || currentActivity == LyncActivity.InPresentation))
                    {
                        Trace.TWL("ConnectionManager_ConnectionRemoved", "UC presence are going to change to: " + _userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free).ToString());
                        ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free)));
                        _WasInPresentation = false;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the last combined server state in m_ownCombinedPresenceState to the Lync client.
        /// It skips while that state is Unknown, when a call is forwarded unconditionally or an
        /// active rule applies, and when Lync is FreeIdle during a call; each skip uses up one
        /// pending echo count. Otherwise it maps the state to a Lync availability and activity and
        /// writes them only if they differ, with the presentation case handled separately.
        /// </summary>
        internal void SynchronizeLyncWithUCStatus()
        {
            Trace.TWE("SynchronizeLyncWithUCStatus");
            // Restarting moves the 30-second counter reset back after every sync.
            if (_timerToClearPendingRequests != null)
            {
                _timerToClearPendingRequests.Stop();
                _timerToClearPendingRequests.Start();
            }

            // Clears the resume flag as soon as Lync is connected, so the test below skips only
            // after a resume while Lync is not connected.
            SetSyncLyncStatusAfterResume();

            if (SyncLyncStatusAfterResume)
            {
                if (PendingUCSyncWithLync > 0)
                {
                    PendingUCSyncWithLync--;
                    Trace.TW("SynchronizeLyncWithUCStatus, PendingUCSyncWithLync - " + PendingUCSyncWithLync);
                }
                Trace.TWL("SynchronizeLyncWithUCStatus - Ignoring because the system is suspending/resuming.");
                return;
            }

            try
            {
                if (_userStatusLync != null && _userStatusLync.IsLyncClientConnected == true)
                {

                    if (m_ownCombinedPresenceState == PresenceManagement31.UserStatus.Unknown)
                    {
                        if (PendingUCSyncWithLync > 0)
                        {
                            PendingUCSyncWithLync--;
                            Trace.TW("SynchronizeLyncWithUCStatus, PendingUCSyncWithLync - " + PendingUCSyncWithLync);
                        }
                        return;
                    }

                    PresenceManagement31.UserStatus eUserStatus = m_ownCombinedPresenceState;

                    // With call forwarding active, an in-call state is not shown on Lync.
                    if (eUserStatus == PresenceManagement31.UserStatus.InACall || eUserStatus == PresenceManagement31.UserStatus.OCS_InACall)
                    {
                        if (IsCFURuleActivated())
                        {
                            if (PendingUCSyncWithLync > 0)
                            {
                                PendingUCSyncWithLync--;
                                Trace.TW("SynchronizeLyncWithUCStatus, PendingUCSyncWithLync - " + PendingUCSyncWithLync);
                            }
                            return;
                        }
                    }

                    Microsoft.Lync.Model.ContactAvailability currentAvailability = _userStatusLync.GetLyncAvailability();
                    Microsoft.Lync.Model.ContactAvailability newAvailability = Microsoft.Lync.Model.ContactAvailability.None;
                    LyncActivity currentActivity = _userStatusLync.GetLyncActivity();
                    LyncActivity newActivity = LyncActivity.None;

                    // An idle Lync client is not switched to a call state;
                    // SynchronizeUCWithLyncStatus handles its return from idle.
                    if (IsLyncInactive())
                    {
                        if (eUserStatus == PresenceManagement31.UserStatus.InACall || eUserStatus == PresenceManagement31.UserStatus.OCS_InACall)
                        {
                            if (PendingUCSyncWithLync > 0)
                            {
                                PendingUCSyncWithLync--;
                                Trace.TW("SynchronizeLyncWithUCStatus, PendingUCSyncWithLync - " + PendingUCSyncWithLync);
                            }
                            Trace.TW("SynchronizeLyncWithUCStatus, currentAvailability == ContactAvailability.FreeIdle IIIIIIIIIIIIIIIIIIIIIIII)");
                            return;
                        }
                    }

                    // A zero availability from Lync skips both the mapping and the write, and the
                    // pending counter is not touched then.
                    if (currentAvailability != 0)
                    {
                        switch (eUserStatus)
                        {
                            // An ongoing presentation is kept as the activity, and
                            // _WasInPresentation is set so the status can go back to available
                            // when the call ends.
                            case PresenceManagement31.UserStatus.Donotdisturb:
                            case PresenceManagement31.UserStatus.OCS_DoNotDisturb:
                                newAvailability = Microsoft.Lync.Model.ContactAvailability.DoNotDisturb;
                                if ((currentActivity == LyncActivity.InPresentation))
                                {
                                    newActivity = LyncActivity.InPresentation;
                                    Trace.TW("_WasInPresentation - TRUE");
                                    _WasInPresentation = true;
                                }
                                else
                                {
                                    newActivity = LyncActivity.DoNotDisturb;
                                }
                                break;
                            case PresenceManagement31.UserStatus.BeRightBack:
                            case PresenceManagement31.UserStatus.OCS_BeRightBack:
                                newAvailability = Microsoft.Lync.Model.ContactAvailability.TemporarilyAway;
                                newActivity = LyncActivity.BeRightBack;
                                break;
                            // Example: a server Away while Lync shows FreeIdle leaves Lync as it
                            // is; while Lync shows Free, it becomes Away/Away.
                            case PresenceManagement31.UserStatus.Away:
                            case PresenceManagement31.UserStatus.Unavailable:
                            case PresenceManagement31.UserStatus.OCS_Away:
                            case PresenceManagement31.UserStatus.OCS_AppearOffline:
                                // Conditions, if the current Lync state related to the current UC state --> recall the activity//
                                if ((currentAvailability == Microsoft.Lync.Model.ContactAvailability.FreeIdle) || (currentAvailability == Microsoft.Lync.Model.ContactAvailability.Away))
                                {
                                    newAvailability = currentAvailability;
                                    newActivity = currentActivity;
                                }
                                else
                                {
                                    newAvailability = Microsoft.Lync.Model.ContactAvailability.Away;
                                    newActivity = LyncActivity.Away;
                                }
                                break;
                            case PresenceManagement31.UserStatus.Busy:
                            // During a Lync call, a conference or phone activity is kept instead
                            // of plain Busy.
                            case PresenceManagement31.UserStatus.OCS_Busy:
                                newAvailability = Microsoft.Lync.Model.ContactAvailability.Busy;
                                if (_userStatusLync.IsInALyncCall && (currentActivity == LyncActivity.InAConference || currentActivity == LyncActivity.OnThePhone))
                                {
                                    newActivity = currentActivity;
                                }
                                else
                                {
                                    newActivity = LyncActivity.Busy;
                                }
                                break;
                            case PresenceManagement31.UserStatus.InMeeting:
                                newAvailability = Microsoft.Lync.Model.ContactAvailability.Busy;
                                newActivity = LyncActivity.InAMeeting;
                                break;
                            case PresenceManagement31.UserStatus.InACall:
                            case PresenceManagement31.UserStatus.OCS_InACall:
                                newAvailability = Microsoft.Lync.Model.ContactAvailability.Busy;
                                newActivity = LyncActivity.OnThePhone;
                                break;
                            case PresenceManagement31.UserStatus.Available:
                            case PresenceManagement31.UserStatus.OCS_Available:
                                newAvailability = Microsoft.Lync.Model.ContactAvailability.Free;
                                newActivity = LyncActivity.Free;
                                break;
                        }

                        // This state is the echo of a change that SynchronizeUCWithLyncStatus
                        // sent, so the count is used up and Lync is left as it is.
                        if (PendingUCSyncWithLync > 0)
                        {
                            PendingUCSyncWithLync--;
                            Trace.TW("SynchronizeLyncWithUCStatus, PendingUCSyncWithLync - " + PendingUCSyncWithLync);
                            return;
                        }
                        Trace.TW("SynchronizeLyncWithUCStatus", "Lync status: " + currentAvailability + " UC status: " + eUserStatus);
                        Trace.TW("SynchronizeLyncWithUCStatus", "newAvailability: " + newAvailability + " newActivity: " + newActivity);

                        // Lync is written only when availability or activity differ, so repeated
                        // events do not touch it.
                        if (currentAvailability != newAvailability || currentActivity != newActivity)
                        {
                            Trace.TW("_WasInPresentation - TRUE?? - " + _WasInPresentation);
                            // After a presentation, with audio connections, Lync is set to
                            // Busy/OnThePhone once for each connection that is not terminated.
                            // Without audio, a Lync call also gives Busy/OnThePhone; otherwise the
                            // own status goes back to available and the marker is cleared.
                            if (_WasInPresentation == true)
                            {
                                if (Siemens.OptiClient.Audio.AudioConnectionManager.AudioConnections.Length != 0)
                                {
                                    foreach (Connection connection in ConnectionManager.Connections)
                                    {
                                        if (connection.State != ConnectionState.Terminated)
                                        {
                                            Trace.TW("AudioConnections.Length > 0 ??? - TRUE");
                                            Trace.TW("SynchronizeLyncWithUCStatus", "Lync status: " + currentAvailability + " UC status: " + Microsoft.Lync.Model.ContactAvailability.Busy);
                                            _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone);
                                        }
                                    }
                                }
                                else
                                {
                                    if (_userStatusLync.IsInALyncCall)
                                    {
                                        Trace.TW("_userStatusLync.IsInALyncCall ??? - TRUE");
                                        Trace.TW("SynchronizeLyncWithUCStatus", "Lync status: " + currentAvailability + " UC status: " + Microsoft.Lync.Model.ContactAvailability.Busy);
                                        _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone);
                                    }
                                    else
                                    {
                                        Trace.TWL("SynchronizeLyncWithUCStatus", "UC presence are going to change to: " + _userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free).ToString());
                                        ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free)));
                                        _WasInPresentation = false;
                                    }
                                }
                            }
                            else
                            {
                                Trace.TWL("SynchronizeLyncWithUCStatus", "Lync presence are going to change to: " + newAvailability + ", " + newActivity);
                                _userStatusLync.ChangeAvailability(newAvailability, newActivity);
                            }
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                Trace.TW("SynchronizeLyncWithUCStatus, Start: Thread Abort");
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
        }

        /// <summary>
        /// Clears the resume flag once Lync sync is on and the client is connected again; it is
        /// left set while Lync is not reachable.
        /// </summary>
        private void SetSyncLyncStatusAfterResume()
        {
            Trace.TWE("SetSyncLyncStatusAfterResume");
            if (SyncLyncStatusAfterResume)
            {
                if (SyncLyncStatus && _userStatusLync != null && _userStatusLync.IsLyncClientConnected)
                {
                    Trace.TW("SetSyncLyncStatusAfterResume - Set SyncLyncStatusAfterResume to false");
                    SyncLyncStatusAfterResume = false;
                }
            }
            Trace.TWL("SetSyncLyncStatusAfterResume");
        }

        /// <summary>
        /// True when any rule profile is active or the unconditional forwarding has an address.
        /// Only then does SynchronizeLyncWithUCStatus leave an in-call state off Lync.
        /// </summary>
        private bool IsCFURuleActivated()
        {
            Trace.TWE("IsCFURuleActivated");
            System.Collections.Generic.List<RuleProfileArgs> RuleProfileList = null;
            RuleProfileList = RulesService.GetAllProfiles();
            if (RulesService != null)
            {
                if (RuleProfileList != null)
                {
                    if (RuleProfileList.Count > 0)
                    {
                        foreach (RuleProfileArgs rule in RuleProfileList)
                        {
                            // The first active profile is enough.
                            if (rule.Active)
                            {
                                Trace.TWL("IsRuleActivated - true");
                                return true;
                            }
                        }
                    }
                }
            }

            ForwardingSettings forwardingSettings = RulesService.GetForwardingSettings();
            if (forwardingSettings != null)
            {
                string emptyForwarding = "_contactId:_address:";
                string cfbx2 = "";
                string cfdx2 = "";
                string cfux2 = "";

                if (userProfiles.ForwardOnBusy != emptyForwarding) cfbx2 = userProfiles.ForwardOnBusy;
                if (userProfiles.ForwardAfterTime != emptyForwarding) cfdx2 = userProfiles.ForwardAfterTime;
                if (userProfiles.ForwardUnconditionally != emptyForwarding) cfux2 = userProfiles.ForwardUnconditionally;

                // Only the unconditional forwarding address decides here; busy and time-based
                // forwarding do not.
                if (!string.IsNullOrEmpty(forwardingSettings.ForwardUnconditionally.Address))
                {
                    Trace.TWL("IsCFUActivated - true");
                    return true;
                }
            }
            Trace.TWL("IsCFURuleActivated - false");
            return false;
        }

        /// <summary>
        /// The reverse direction: reads the Lync availability and activity, converts them with
        /// ConvertLyncStatusToUCStatus and sends the result to the server when it differs from
        /// m_ownCombinedPresenceState. Each send first raises PendingUCSyncWithLync, so the
        /// server's echo is not written back to Lync. Unlike the other direction, this method does
        /// not clear the resume flag, so every call skips while it is set.
        /// </summary>
        internal void SynchronizeUCWithLyncStatus()
        {
            Trace.TWE("SynchronizeUCWithLyncStatus");
            // Restarting moves the 30-second counter reset back, as in the other direction.
            if (_timerToClearPendingRequests != null)
            {
                _timerToClearPendingRequests.Stop();
                _timerToClearPendingRequests.Start();
            }

            if (SyncLyncStatusAfterResume)
            {
                if (PendingLyncSyncWithUC > 0)
                {
                    PendingLyncSyncWithUC--;
                    Trace.TW("SynchronizeUCWithLyncStatus, PendingLyncSyncWithUC - " + PendingLyncSyncWithUC);
                }
                Trace.TWL("SynchronizeUCWithLyncStatus - Ignoring because the system is suspending/resuming.");
                return;
            }
            if (_userStatusLync != null && _userStatusLync.IsLyncClientConnected == true)
            {
                try
                {
                    // Without a known server state there is nothing to compare the Lync state
                    // with.
                    if (m_ownCombinedPresenceState == PresenceManagement31.UserStatus.Unknown)
                    {
                        if (PendingLyncSyncWithUC > 0)
                        {
                            PendingLyncSyncWithUC--;
                            Trace.TW("SynchronizeUCWithLyncStatus, PendingLyncSyncWithUC - " + PendingLyncSyncWithUC);
                        }
                        return;
                    }

                    PresenceManagement31.UserStatus eUserStatus = m_ownCombinedPresenceState;

                    Microsoft.Lync.Model.ContactAvailability currentAvailability = _userStatusLync.GetLyncAvailability();
                    LyncActivity currentActivity = _userStatusLync.GetLyncActivity();

                    // An idle Lync state is not sent to the server. The marker set here lets the
                    // next non-idle state during a call restore the call.
                    if (IsLyncInactive())
                    {
                        if (PendingLyncSyncWithUC > 0)
                        {
                            PendingLyncSyncWithUC--;
                            Trace.TW("SynchronizeUCWithLyncStatus, PendingLyncSyncWithUC - " + PendingLyncSyncWithUC);
                        }
                        Trace.TW("SynchronizeUCWithLyncStatus, _userStatusLync.InactiveActivated = true 11111111111111111111111111111)");
                        _userStatusLync.InactiveActivated = true;
                        return;
                    }

                    PresenceManagement31.UserStatus eNewUserStatus = _userStatusLync.ConvertLyncStatusToUCStatus(currentAvailability, currentActivity);

                    // Lync returns to available from idle during a phone call: the call flags are
                    // set again, Lync is set to Busy/OnThePhone and the own status is set to
                    // match.
                    if (IsThereConnection() == true)
                    {
                        if (_userStatusLync.InactiveActivated == true)
                        {
                            if (eNewUserStatus == PresenceManagement31.UserStatus.OCS_Available)
                            {
                                if (PendingLyncSyncWithUC > 0)
                                {
                                    PendingLyncSyncWithUC--;
                                    Trace.TW("SynchronizeUCWithLyncStatus, PendingLyncSyncWithUC - " + PendingLyncSyncWithUC);
                                }
                                _userStatusLync.InactiveActivated = false;
                                _inACall = true;
                                _changedDueToInACall = true;
                                Trace.TW("SynchronizeUCWithLyncStatus, Change S4B to busy in a call");
                                _userStatusLync.ChangeAvailability(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone);
                                ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone)));
                            }
                        }
                    }

                    Trace.TW("SynchronizeUCWithLyncStatus", "Lync status: " + currentAvailability + ", " + currentActivity);
                    Trace.TW("SynchronizeUCWithLyncStatus", "eUserStatus " + eUserStatus + ", eNewUserStatus: " + eNewUserStatus);

                    // A pending Lync-side echo uses up this call instead of writing to the server.
                    if (PendingLyncSyncWithUC > 0)
                    {
                        PendingLyncSyncWithUC--;
                        Trace.TW("SynchronizeUCWithLyncStatus, PendingLyncSyncWithUC - " + PendingLyncSyncWithUC);
                        return;
                    }

                    // Compared with the last combined server state. For example, a stored
                    // OCS_Available with Lync converting to OCS_Busy sends busy and raises the
                    // counter from 0 to 1, while equal states send nothing.
                    if (eUserStatus != eNewUserStatus)
                    {
                        Status newStatus = ConvertToPresenceServiceStatus(eNewUserStatus);
                        // ConvertToPresenceServiceStatus returns null for states it has no case
                        // for, such as the in-call states, and nothing is sent then.
                        if (newStatus != null)
                        {
                            Trace.TW("_WasInPresentation - TRUE?? - " + _WasInPresentation);
                            if (_WasInPresentation == true)
                            {
                                // Still presenting: each connection that is not terminated sends
                                // busy again and raises the counter each time. Without audio, a
                                // Lync call sends busy; otherwise available is sent and the marker
                                // is cleared.
                                if (Siemens.OptiClient.Audio.AudioConnectionManager.AudioConnections.Length != 0)
                                {
                                    foreach (Connection connection in ConnectionManager.Connections)

                                    {
                                        if (connection.State != ConnectionState.Terminated)
                                        {
                                            Trace.TW("AudioConnections.Length > 0 ??? - TRUE");
                                            Trace.TW("SynchronizeLyncWithUCStatus", "Lync status: " + currentAvailability + " UC status: " + Microsoft.Lync.Model.ContactAvailability.Busy);
                                            PendingUCSyncWithLync++;
                                            Trace.TW("SynchronizeUCWithLyncStatus, PendingUCSyncWithLync++: " + PendingUCSyncWithLync);
                                            ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.OnThePhone)));
                                        }
                                    }
                                }
                                else
                                {
                                    if (_userStatusLync.IsInALyncCall)
                                    {
                                        Trace.TW("currentAvailability == Busy");
                                        Trace.TWL("ConnectionManager_ConnectionRemoved", "UC presence are going to change to: " + _userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.Busy).ToString());
                                        PendingUCSyncWithLync++;
                                        Trace.TW("SynchronizeUCWithLyncStatus, PendingUCSyncWithLync++: " + PendingUCSyncWithLync);
                                        ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Busy, LyncActivity.Busy)));
                                    }
                                    else
                                    {
                                        Trace.TW("currentAvailability != Busy");
                                        Trace.TWL("ConnectionManager_ConnectionRemoved", "UC presence are going to change to: " + _userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free).ToString());
                                        PendingUCSyncWithLync++;
                                        Trace.TW("SynchronizeUCWithLyncStatus, PendingUCSyncWithLync++: " + PendingUCSyncWithLync);
                                        ChangeOwnStatus(ConvertToPresenceServiceStatus(_userStatusLync.ConvertLyncStatusToUCStatus(Microsoft.Lync.Model.ContactAvailability.Free, LyncActivity.Free)));
                                        _WasInPresentation = false;
                                    }
                                }
                            }
                            else
                            {
                                Trace.TWL("SynchronizeUCWithLyncStatus", "UC presence are going to change to: " + newStatus);
                                // Raised before the send, so the server event that the change
                                // causes is swallowed on the way back to Lync.
                                PendingUCSyncWithLync++;
                                Trace.TW("SynchronizeUCWithLyncStatus, PendingUCSyncWithLync++: " + PendingUCSyncWithLync);
                                ChangeOwnStatus(newStatus);
                            }
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    Trace.TW("SynchronizeStatus, Start: Thread Abort");
                }
                catch (Exception ex)
                {
                    Failure.DoDevelopmentRequest(ex);
                }
            }
        }

        /// <summary>
        /// Builds a status whose id is the lower-case enum name, for example OCS_Away gives
        /// ocs_away, with the OCS_ display text of its group; InMeeting gets the busy text.
        /// InACall, OCS_InACall and any other state without a case give null.
        /// </summary>
        private Siemens.OptiClient.PresenceService.Status ConvertToPresenceServiceStatus(PresenceManagement31.UserStatus status)
        {
            Status convertedStatus = null;
            Trace.TWE("ConvertToPresenceServiceStatus");

            // Used only for the trace text below.
            String convertTo = null;

            switch (status)
            {
                case PresenceManagement31.UserStatus.Unknown:
                case PresenceManagement31.UserStatus.Undefined:
                    convertTo = "Unknown";
                    convertedStatus = new Status("PridaLorUserStatus", true, status.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusUnknown);
                    break;
                case PresenceManagement31.UserStatus.Donotdisturb:
                case PresenceManagement31.UserStatus.OCS_DoNotDisturb:
                    convertTo = "DoNotDisturb";
                    convertedStatus = new Status("PridaLorUserStatus", true, status.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusDoNotDisturb);
                    break;
                case PresenceManagement31.UserStatus.BeRightBack:
                case PresenceManagement31.UserStatus.OCS_BeRightBack:
                    convertTo = "BeRightBack";
                    convertedStatus = new Status("PridaLorUserStatus", true, status.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusBeRightBack);
                    break;
                case PresenceManagement31.UserStatus.Away:
                case PresenceManagement31.UserStatus.OCS_Away:
                    convertTo = "Away";
                    convertedStatus = new Status("PridaLorUserStatus", true, status.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusAway);
                    break;
                case PresenceManagement31.UserStatus.Busy:
                case PresenceManagement31.UserStatus.InMeeting:
                case PresenceManagement31.UserStatus.OCS_Busy:
                    convertTo = "Busy";
                    convertedStatus = new Status("PridaLorUserStatus", true, status.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusBusy);
                    break;
                case PresenceManagement31.UserStatus.Available:
                case PresenceManagement31.UserStatus.OCS_Available:
                    convertTo = "Available";
                    convertedStatus = new Status("PridaLorUserStatus", true, status.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusAvailable);
                    break;
                // Unavailable and appear-offline share the offline text.
                case PresenceManagement31.UserStatus.Unavailable:
                case PresenceManagement31.UserStatus.OCS_AppearOffline:
                    convertTo = "Offline or Unavailable";
                    convertedStatus = new Status("PridaLorUserStatus", true, status.ToString().ToLowerInvariant(), l_sOCS_UserPresenceStatusAppearOffline);
                    break;
                // No status is built, so callers receive null.
                default:
                    break;
            }

            Trace.TWL("ConvertToPresenceServiceStatus ", "UC presence: " + convertTo + " convert to Lync status: " + convertedStatus);
            return convertedStatus;
        }
    }
    #endregion

}

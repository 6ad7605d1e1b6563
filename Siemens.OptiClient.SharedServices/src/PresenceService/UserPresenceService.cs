/*
 * Keeps the presence status of contacts in step with a presence server and its event broker, and
 * keeps a roster of the users who watch the local user. The constructor hooks the provider's
 * connect and disconnect events. A connect runs Start on a background thread: Start waits for a
 * license, then InitializeUserPresence opens a PresenceManagement31 connection with randomised
 * back-off, registers the statuses for the server's deployment mode, subscribes prompting events
 * and then the user statuses. During fast startup, status subscriptions are buffered into one bulk
 * call. Event broker callbacks update contact statuses and roster permissions, and a disconnect
 * runs Stopp on a separate thread. The shared state includes m_managementPresence,
 * m_listSubscriptions, m_listStartupSubscriptions and m_bLicensed.
 */
using System;
using System.Collections.Generic;

using Siemens.Diagnostics;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.Runtime;
using Registry = Siemens.OptiClient.Runtime.Registry;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Platform.Licensing;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.PresenceWebService31;

namespace Siemens.OptiClient.SharedServices.PresenceService
{
    
    /// <summary>
    /// The userpresence service
    /// </summary>
    public class UserPresenceService : Siemens.OptiClient.PresenceService.PresenceService
    {
        /// <summary>
        /// Carries one status update event to handlers of OwnPresenceUserStatusUpdateEvent; it
        /// keeps the reference given to its constructor and exposes it only through the read-only
        /// UserStatusUpdate property.
        /// </summary>
        internal class UserStatusUpdateEventArgs : EventArgs
        {
            private Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent m_objEvent;

            public UserStatusUpdateEventArgs(Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent usersStatusUpdate)
            {
                m_objEvent = usersStatusUpdate;
            }

            public Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent UserStatusUpdate
            {
                get
                {
                    return m_objEvent;
                }
            }
        }

        /// <summary>
        /// Raised by OnOwnPresenceUserStatusUpdateEvent, which wraps the update in a new
        /// UserStatusUpdateEventArgs each time.
        /// </summary>
        internal event System.EventHandler<UserStatusUpdateEventArgs> OwnPresenceUserStatusUpdateEvent;

        #region Members

        private SharedServicesProvider m_provider;
        /// <summary>
        /// Connection to the presence server. InitializeUserPresence replaces it with a new
        /// instance on every connection attempt, so holders of an older reference may keep a stale
        /// object. Most server calls below first check it for null and Connected.
        /// </summary>
        private PresenceManagement31 m_managementPresence;
        /// <summary>
        /// Looked up again from the PluginManager on every DoOwnLocation call and stored here; it
        /// is null when no such service is registered.
        /// </summary>
        private UserDataService m_serviceUserData;
        private EventBrokerService m_serviceEventBroker;
        /// <summary>
        /// Runs Start on a background thread. It is created once in the constructor, started on
        /// every provider connect and stopped in Stopp.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread;
        /// <summary>
        /// Handler for status update events. It stays null until InitializeUserPresence has
        /// subscribed the prompting event, and SubscribeUserStatus and SubscribeUserStatusAll do
        /// nothing while it is null, so no status subscription can happen earlier.
        /// </summary>
        private System.EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs> m_eventhandlerUserStatusChanged;
        /// <summary>
        /// Handler for prompting events. A new one is created on each subscribe attempt in
        /// InitializeUserPresence, and the field is cleared in Stopp.
        /// </summary>
        private System.EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs> m_eventhandlerEventBroker;
        private Roster m_roster;
        /// <summary>
        /// The three fallback statuses are assigned by SetUserPresenceStates from the deployment
        /// mode. Undefined is used for plugin state Undefined. Unknown is used for Incomplete,
        /// Error and Initiliazed, and for each id about to be subscribed. Unavailable is applied to
        /// all contacts when the provider disconnects outside shutdown.
        /// </summary>
        private Siemens.OptiClient.PresenceService.Status m_statusUndefined;
        private Siemens.OptiClient.PresenceService.Status m_statusUnknown;
        private Siemens.OptiClient.PresenceService.Status m_statusUnavailable;
        /// <summary>
        /// Non-null only while InitializeUserPresence runs the fast startup. While it is set,
        /// SubscribePresenceStatus appends ids here instead of subscribing them one by one.
        /// </summary>
        private List<string> m_listStartupSubscriptions;
        /// <summary>
        /// Attempt and success counters, shown in the subscription-limit message. Example: 250
        /// successes out of 251 attempts gives "(250/251)". Both are reset right after the own
        /// status is subscribed, so they count only the other ids.
        /// </summary>
        private int m_iSubscriptions;
        private int m_iSubscriptionsSuccessfull;
        /// <summary>
        /// Set to true when the license loop in Start ends; until then SubscribePresenceStatus
        /// rejects every id.
        /// </summary>
        private bool m_bLicensed;
        private PresenceManagement31.DeploymentMode m_eDeploymentMode;
        /// <summary>
        /// Ids that currently have a status subscription in the event broker. SubscribeUserStatus
        /// uses it to avoid a second broker subscription, and UnSubscribeInEventBroker uses it to
        /// tell when the last id goes. SubscriptionList exposes the same instance.
        /// </summary>
        private List<string> m_listSubscriptions = new List<string>();

        #endregion

        #region Constructor

        /// <summary>
        /// Component info item shown for this service; it starts as FullyFunctional. Start adds it
        /// to the provider and Stopp removes it. The license, connection and subscription paths
        /// switch its state and its problem and solution texts.
        /// </summary>
        private Siemens.OptiClient.Common.ComponentInfo.InfoItem m_infoitemUserPresenceService = new Siemens.OptiClient.Common.ComponentInfo.InfoItem("SSUPS",
                                                                            Siemens.OptiClient.Common.ComponentInfo.ComponentStates.FullyFunctional,
                                                                            string.Empty, string.Empty);

        /// <summary>
        /// The initialization of an instance of the user presence service
        /// </summary>
        /// <param name="provider">shared services provider</param>
        /// <param name="serviceEventBroker">service of the event broker</param>
        public UserPresenceService(SharedServicesProvider provider,
                                    EventBrokerService serviceEventBroker)
            : base(provider, false, new Roster(provider),
                                        "presence",
                                        "PridaLorUserPresence",
                                        s_sPridaLorUserStatusText)
        {
            // Any failure during wiring is reported through Failure.DoException instead of leaving
            // the constructor, so later steps may not have run. The static text passed to the base
            // constructor is already set, because static initialisers run before instance
            // constructors.
            try
            {
                // This is set before the StateChanged handler is attached below, so this first
                // change does not reach UserPresenceService_StateChanged, whose fallback statuses
                // have not been assigned yet.
                base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Undefined;

                m_provider = provider;
                // The roster passed to the base constructor is read back typed. Because the cast
                // uses as, m_roster would be null if the base held a roster of another type.
                m_roster = base.Roster as Roster;
                base.StateChanged += new System.EventHandler(UserPresenceService_StateChanged);

                m_serviceEventBroker = serviceEventBroker;

                // Connect and disconnect come from the contact directory service when the provider
                // has one, and otherwise from the provider itself; only one of the two sources is
                // hooked.
                if (m_provider.ContactDirectoryService == null)
                {
                    m_provider.Connected += new System.EventHandler(Provider_Connected);
                    m_provider.Disconnected += new System.EventHandler(Provider_Disconnected);
                }
                else
                {
                    m_provider.ContactDirectoryService.Connected += new System.EventHandler(Provider_Connected);
                    m_provider.ContactDirectoryService.Disconnected += new System.EventHandler(Provider_Disconnected);
                }

                // Only the thread wrapper is created here, so construction contacts no server.
                // Start runs at BelowNormal priority when Provider_Connected starts it.
                m_StartDelegateThread = new StartDelegateThread("UserPresenceServiceStartDelegateThread", System.Threading.ThreadPriority.BelowNormal, 2200, new MethodDelegate(Start));
            }
            catch (System.Exception cep)
            {
                Failure.DoException(cep);
            }
        }
        #endregion

        #region Methods and Eventhandler

        /// <summary>
        /// The start routine
        /// </summary>
        /// <remarks>This method is called by a thread</remarks>
        private void Start()
        {
            TWE("UserPresenceService, Start", null);

            // Ends the license loop. It becomes true only for the Licensed and FeatureNotSupported
            // states.
            bool bLicenseRequested = false;

            // Retry delay = factor * 3000 * a random value in [0,1), capped at 60000. Example: the
            // third pass with a random value of 0.5 gives 3 * 3000 * 0.5 = 4500.
            // InitializeUserPresence uses the same formula.
            int iDelayTimeFactor = 1;
            int iWaitingTime = 3000;
            int iWaitingTimeMax = 60000;
            Random random = new Random();

            try
            {
                // The info item is registered before the license is checked, so license problems
                // are visible to the user while the loop waits.
                m_provider.AddInfoItem(m_infoitemUserPresenceService);

                do
                {
                    // The license service is looked up again on each pass, so a service that
                    // registers later is found by a later pass.
                    ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;

                    if (licenseService != null)
                    {
                        Siemens.Platform.Licensing.License license = licenseService.RequestLicense("Siemens.OptiClient.SharedServicesProvider.PresenceService");

                        // A null license is shown as a missing licensing module, and the loop
                        // keeps retrying.
                        if (license == null)
                        {
                            m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithUserNotification, s_sErrorNoLicensePluginText, s_sErrorNoLicensePluginSolution);
                            TW("UserPresenceService, Start - License == null");
                        }
                        else if (license.State == LicenseState.Licensed)
                        {
                            TW("UserPresenceService, Start - Licensed");
                            bLicenseRequested = true;
                        }
                        else if (license.State == LicenseState.FeatureNotSupported)
                        {
                            m_infoitemUserPresenceService.ChangeTo(ComponentStates.FullyFunctional, s_sErrorNoLicensePluginText, s_sErrorNoLicenseText);
                            TWL("UserPresenceService, Start", "FeatureNotSupported");
                            bLicenseRequested = true;
                        }
                        else
                        {
                            m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithUserNotification, s_sErrorNoLicensePluginText, s_sErrorNoLicenseText);
                            TWL("UserPresenceService, Start", (s_sErrorNoLicensePluginText + "(" + license.State.ToString() + ") - Waiting for the license state to change").ToString());
                        }

                        // The factor is incremented after use. The first wait is 0 to 2999, the
                        // fifth 0 to 14999, and the 60000 cap can only be hit from the 21st pass
                        // on. This wait also runs once after a successful request, before the loop
                        // condition is checked.
                        int iWaitTime = (int)((double)(iDelayTimeFactor++) * (double)iWaitingTime * random.NextDouble());
                        if (iWaitTime > iWaitingTimeMax) { iWaitTime = iWaitingTimeMax; }
                        TW("UserPresenceService, Start - delayTime for try to get the license again (ms) = " + iWaitTime.ToString());

                        {
                            // The wait is split into 100 ms sleeps. Example: 4500 gives 45 sleeps.
                            // Any remainder below 100 is dropped, so a wait under 100 does not
                            // sleep at all.
                            int delaySleepIntervals = iWaitTime / 100;

                            for (int sleepIntervall = 0; sleepIntervall < delaySleepIntervals; ++sleepIntervall)
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                        }
                    }
                }
                while (bLicenseRequested == false);
                // We want to retry to get the license, if we got an error
                // because license could be requested in tha background
                // or service was not started properly so before
                m_bLicensed = true;

                // Initiliazed is set before connecting. Through StateChanged, this marks every
                // contact with the unknown status unless the application is shutting down.
                base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Initiliazed;

                // Watchers are loaded only after a successful initialisation and only when the
                // registry value ManageSubscriptions is 1; its default is 0.
                if (InitializeUserPresence())
                {
                    if (Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.ManageSubscriptions", 0) == 1)
                    {
                        LoadWatchersToRoster();
                        DoSubscriptions();
                    }

                    // InitializeUserPresence already sets Running on success; this sets it again
                    // after the optional watcher load.
                    base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Running;
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // A thread abort is only traced, not reported as a failure; the memory log below
                // still runs.
                TW("UserPresenceService, Start: Thread Abort");
            }
            catch (System.Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
            // Logged on every path out of Start, including after a failed initialisation or a
            // reported exception.
            SystemInfo3.LogMemoryUsage("UserPresenceService started");
            TWL("UserPresenceService, Start", null);
        }
        /// <summary>
        /// The stop routine
        /// </summary>
        /// <remarks>This method is called by a thread</remarks>
        private void Stopp()
        {
            TWE("Stopp", null);

            // The connected flag is cleared first, before the info item and the subscriptions are
            // torn down.
            base.IsConnected = false;

            m_provider.RemoveInfoItem(m_infoitemUserPresenceService);
            m_StartDelegateThread.Stop();
            m_eventhandlerEventBroker = null;
            // Clearing the list makes SubscribeUserStatus create a fresh event broker subscription
            // for every id after the next connect.
            m_listSubscriptions.Clear();

            // During application shutdown, the contact statuses and roster are left as they are;
            // otherwise every contact is shown unavailable and the roster is emptied.
            if (false == Siemens.OptiClient.Runtime.Application.ShutingDown)
            {
                base.SetStatusForAll(m_statusUnavailable);
                m_roster.Clear();
            }

            // The management object is only marked disconnected here. It is kept until
            // InitializeUserPresence cleans it up and replaces it.
            if (m_managementPresence != null)
            {
                m_managementPresence.Connected = false;
            }
            TWL("Stopp", null);
        }
        /// <summary>
        /// Eventhandler for state changes
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void UserPresenceService_StateChanged(object sender, System.EventArgs e)
        {
            // Maps plugin states to a fallback status for all contacts. Running and any state not
            // listed leave the statuses unchanged, and nothing is touched during shutdown.
            switch (base.State)
            {
                case Siemens.OptiClient.Plugins.Plugin.States.Undefined:
                    if (false == Siemens.OptiClient.Runtime.Application.ShutingDown)
                    {
                        base.SetStatusForAll(m_statusUndefined);
                    }
                    break;
                case Siemens.OptiClient.Plugins.Plugin.States.Incomplete:
                case Siemens.OptiClient.Plugins.Plugin.States.Error:
                case Siemens.OptiClient.Plugins.Plugin.States.Initiliazed:
                    if (false == Siemens.OptiClient.Runtime.Application.ShutingDown)
                    {
                        base.SetStatusForAll(m_statusUnknown);
                    }
                    break;
            }
        }
        /// <summary>
        /// Eventhandler for a connect from the shared services provider
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void Provider_Connected(object sender, System.EventArgs e)
        {
            try
            {
                TWE("Provider_Connected", null);

                // Every connect starts Start again, which repeats the license check and the full
                // initialisation with a new management object.
                m_StartDelegateThread.Start();

                TWL("Provider_Connected", null);
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (System.Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
        }
        /// <summary>
        /// The actual Location is set on the PridaLor server
        /// </summary>
        private void DoOwnLocation()
        {
            // Reads the own location from the server and copies it into the contact whose
            // SymUserId matches; this happens only when the user data service exists and is
            // connected.
            m_serviceUserData = PluginManager.GetService(typeof(UserDataService)) as UserDataService;
            if (m_serviceUserData != null)
            {
                if (m_serviceUserData.IsConnected)
                {
                    string sLocation = m_managementPresence.GetUserLocation(m_provider.Parameters.Connection.SymUserId).value;
                    SetUserLocation(m_provider.Parameters.Connection.SymUserId, sLocation);
                }
            }
        }
        /// <summary>
        /// The actual userTimeZone is set on the PridaLor server
        /// </summary>
        private void DoOwnTimeZone()
        {
            if ((m_managementPresence == null) ||
                (m_managementPresence.Connected == false))
            {
                return;
            }
            // A non-empty local zone id is first pushed to the server as an override, then stored
            // on the own contact as a UTC offset through SetUserTimeZone.
            string sTimeZone = UserTimeZone.CurrentTzTimeZone;

            if (!string.IsNullOrEmpty(sTimeZone))
            {
                OverrideUserTimeZone(sTimeZone);
                SetUserTimeZone(m_provider.Parameters.Connection.SymUserId, sTimeZone);
            }
        }
        /// <summary>
        /// The userLocation is overridden to the PridaLor server
        /// </summary>
        public void OverrideUserLocation(string sLocation)
        {
            TWE("OverrideUserLocation", "Location = '" + sLocation + "'");

            // Calls made before the first initialisation are only traced and dropped. The
            // Connected state is not checked here.
            if (m_managementPresence == null)
            {
                TWL("OverrideUserLocation", "m_managementPresence == null");
                return;
            }

            m_managementPresence.OverrideUserLocation(m_provider.Parameters.Connection.SymUserId, sLocation);

            TWL("OverrideUserLocation", null);
        }
        /// <summary>
        /// The userTimeZone is overridden to the PridaLor server
        /// </summary>
        public void OverrideUserTimeZone(string sTimeZone)
        {
            TWE("OverrideUserTimeZone", "TimeZone = '" + sTimeZone + "'");

            // Calls made before the first initialisation are only traced and dropped, as in
            // OverrideUserLocation.
            if (m_managementPresence == null)
            {
                TWL("OverrideUserTimeZone", "m_managementPresence == null");
                return;
            }

            m_managementPresence.OverrideUserTimeZone(m_provider.Parameters.Connection.SymUserId, sTimeZone);

            TWL("OverrideUserTimeZone", null);
        }
        /// <summary>
        /// Eventhandler for a disconnect from the shared services provider
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void Provider_Disconnected(object sender, System.EventArgs e)
        {
            TWE("Provider_Disconnected", null);

            // Each disconnect creates its own thread for Stopp and does not wait for it, so the
            // event source is not blocked by the teardown.
            StartDelegateThread startDelegateThread = new StartDelegateThread("UserPresenceServiceStoppDelegateThread", System.Threading.ThreadPriority.BelowNormal, 2300, new MethodDelegate(Stopp));

            startDelegateThread.Start();

            TWL("Provider_Disconnected", null);
        }
        /// <summary>
        /// The initialization routine
        /// </summary>
        /// <returns>true/false</returns>
        /// <remarks>This routine is called from a thread or the context of other thread</remarks>
        private bool InitializeUserPresence()
        {
            TWE("InitializeUserPresence", "");
            bool bResult = false;

            try
            {
                // Both retry loops below share these back-off values, so the factor keeps growing.
                // Example: if connecting took three attempts, the first subscribe retry uses
                // factor 4.
                int iDelayTimeFactor = 1;
                int iWaitingTime = 3000;
                int iWaitingTimeMax = 60000;
                Random random = new Random();
                ServiceResultArgs oServiceResult;

                do
                {
                    // Both flags are combined while a connection attempt is pending.
                    base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Initiliazed | Siemens.OptiClient.Plugins.Plugin.States.Error;

                    // The previous instance is cleaned up and dropped, so each attempt starts with
                    // a new management object.
                    if (m_managementPresence != null)
                    {
                        m_managementPresence.CleanUp();
                        m_managementPresence = null;
                    }

                    m_managementPresence = new Siemens.Symphonia.Services.PresenceService.PresenceManagement31();

                    // All connection settings, including the decrypted password and the single
                    // sign-on flag, come from the provider's connection parameters.
                    oServiceResult = m_managementPresence.Start(m_provider.Parameters.Connection.Server,
                                                                    m_provider.Parameters.Connection.Port,
                                                                    m_provider.Parameters.Connection.Userid,
                                                                    m_provider.Parameters.Connection.PasswordDecrypt,
                                                                    m_provider.Parameters.Connection.UseHttps,
                                                                    m_provider.Parameters.Connection.UseStandardProxy,
                                                                    m_provider.Parameters.Connection.SingleSignOn);

                    // After a failed attempt without KeepConnected, the loop is left at once; the
                    // check after the loop then fails and the method returns false.
                    if (oServiceResult.Successful == false)
                    {
                        base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Initiliazed;
                        if (m_provider.KeepConnected == false)
                        {
                            break;
                        }
                        m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithFallback, s_sDisconnectText, s_sDisconnectSolutionText);

                        // One tenth of the computed delay is passed to WaitingForReconnect.
                        // Example: 4500 passes 450.
                        int iWaitTime = (int)((double)(iDelayTimeFactor++) * (double)iWaitingTime * random.NextDouble());
                        if (iWaitTime > iWaitingTimeMax) { iWaitTime = iWaitingTimeMax; }
                        TW("delayTime for reconnect = " + iWaitTime.ToString());
                        int iWaitTimeMs = iWaitTime / 10;
                        m_managementPresence.WaitingForReconnect(iWaitTimeMs);
                    }
                }
                while (oServiceResult.Successful == false && m_provider.KeepConnected == true);

                // Continues only with a connected instance and a successful last start; otherwise
                // bResult stays false.
                if ((m_managementPresence != null) && (m_managementPresence.Connected) && (oServiceResult.Successful))
                {
                    GetDeploymentModeResultArgs oResult = m_managementPresence.GetDeploymentMode();

                    // If the deployment mode cannot be read, initialisation ends and the item
                    // shows the server's problem and solution texts.
                    if (oResult.Successful == false)
                    {
                        TWL("InitializeUserPresence", "GetdeploymentMode failed: " + oResult.ProblemText);
                        m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithUserNotification, oResult.ProblemText, oResult.SolutionText);
                        return false;
                    }

                    m_eDeploymentMode = oResult.DeploymentMode;

                    // The rejected deployment mode is refused before any status is registered, so
                    // the fallback status fields stay as they were.
                    if (oResult.DeploymentMode == PresenceManagement31.DeploymentMode.Sametime)
                    {
                        TWL("InitializeUserPresence", "unsupported Deployment Mode:" + oResult.DeploymentMode.ToString());
                        m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithUserNotification, "unsupported Deployment Mode:" + oResult.DeploymentMode.ToString(), "");
                        return false;
                    }

                    // Statuses are registered before any subscription, so later lookups by
                    // lowercased status name find them.
                    SetUserPresenceStates(oResult.DeploymentMode);

                    // Subscribes the prompting event for the own id, with up to six attempts; a
                    // wait follows only the first five failures.
                    bool bInitialisationSuccessfull = false;
                    int iErrorsBeforeGiveUp = 0;

                    do
                    {
                        try
                        {
                            // A new handler is created for each attempt.
                            m_eventhandlerEventBroker = null;
                            m_eventhandlerEventBroker = new System.EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs>(EventBrokerService_PresencePromptingEvent);

                            Siemens.Symphonia.Services.SubscribeResultArgs oSubscribeServiceResultArgs = m_serviceEventBroker.SubscribeEx("V2PresencePromptingEvent", m_provider.Parameters.Connection.SymUserId, m_eventhandlerEventBroker);

                            if (oSubscribeServiceResultArgs.Successful)
                            {
                                bInitialisationSuccessfull = true;
                            }
                            else
                            {
                                // A failure with an exception is traced only when it is a
                                // SymphoniaException; a failure without one is traced with its
                                // problem text.
                                if (oSubscribeServiceResultArgs.Exception != null)
                                {
                                    Siemens.Symphonia.Services.Exceptions.SymphoniaException exSymphonia = oSubscribeServiceResultArgs.Exception as Siemens.Symphonia.Services.Exceptions.SymphoniaException;
                                    if (exSymphonia != null)
                                    {
                                        TW("Initialisation problem: " + exSymphonia.Message + " Error code: " + exSymphonia.ErrorCode);
                                    }
                                }
                                else
                                {
                                    TW("Initialisation problem: " + oSubscribeServiceResultArgs.ProblemText);
                                }
                                ++iErrorsBeforeGiveUp;
                                bInitialisationSuccessfull = false;
                            }
                        }
                        catch (Exception)
                        {
                            ++iErrorsBeforeGiveUp;
                            bInitialisationSuccessfull = false;
                        }
                        // The wait happens only when another attempt will follow, so giving up
                        // after the sixth failure costs no extra delay.
                        if (bInitialisationSuccessfull == false && iErrorsBeforeGiveUp < 6)
                        {
                            int iWaitTime = (int)((double)(iDelayTimeFactor++) * (double)iWaitingTime * random.NextDouble());
                            if (iWaitTime > iWaitingTimeMax) { iWaitTime = iWaitingTimeMax; }
                            TW("delayTime for presence plugin is registered to the eventbroker service = " + iWaitTime.ToString());
                            int iWaitTimeMs = iWaitTime / 10;
                            m_managementPresence.WaitingForReconnect(iWaitTimeMs);
                        }
                        // After the sixth failure the flag is forced true. The loop then ends and
                        // initialisation continues without the prompting subscription.
                        bInitialisationSuccessfull = bInitialisationSuccessfull || iErrorsBeforeGiveUp > 5;
                    }
                    while (bInitialisationSuccessfull == false);
                    if (bInitialisationSuccessfull == false)
                    {
                        base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Initiliazed;
                        m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithUserNotification, s_sInitialisationProblemText, s_sInitialisationSolutionText);
                        bResult = false;
                        TWL("InitializeUserPresence", bResult);
                        return bResult;
                    }

                    // ConnectedChanged is hooked on this instance only after it connected, so
                    // changes during the connection loop are not seen. Each successful
                    // initialisation hooks the new instance.
                    m_managementPresence.ConnectedChanged += new System.EventHandler(ManagementPresence_ConnectedChanged);
                    // Creating the status handler here enables SubscribeUserStatus, which does
                    // nothing while this field is null.
                    m_eventhandlerUserStatusChanged = new System.EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs>(EventBrokerService_UserStatusChanged);

                    // The base class's automatic subscriptions are stopped and cleared before the
                    // own status is subscribed and the automatic subscriptions are started again
                    // below.
                    base.StoppAutoSubscriptions();
                    base.ClearAutoSubscriptions();
                    // The own id is trimmed and lowercased to match the keys used for incoming
                    // status events.
                    SubscribeUserStatus(m_provider.Parameters.Connection.SymUserId.Trim().ToLowerInvariant());

                    // The counters are reset after the own subscription, so the limit message
                    // counts only the ids subscribed afterwards.
                    m_iSubscriptions = 0;
                    m_iSubscriptionsSuccessfull = 0;
                    m_infoitemUserPresenceService.ChangeTo(ComponentStates.FullyFunctional, string.Empty);

                    // Fast startup is on unless the registry value UserPresenceServiceFastStartup
                    // is set to something other than 1.
                    if (Registry.ReadInt32("UserPresenceServiceFastStartup", 1) == 1)
                    {
                        // While the list exists, every SubscribePresenceStatus call is buffered.
                        // The list is detached and the field set to null before the bulk calls, so
                        // later calls subscribe directly.
                        m_listStartupSubscriptions = new List<string>();
                        base.StartAutoSubscriptions(true);
                        List<string> list = m_listStartupSubscriptions;
                        m_listStartupSubscriptions = null;
                        // The bulk subscription and the bulk status fetch run only when at least
                        // one id was buffered.
                        if (list.ToArray().Length > 0)
                        {
                            SubscribeUserStatusAll(list.ToArray(), Siemens.Symphonia.Services.PresenceService.PresenceManagement31.StatusTypes.EventBroker);
                            base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Running;
                            GetAllUserStatusFromServer(list.ToArray());
                        }
                    }
                    else
                    {
                        // Without fast startup, each automatic subscription goes through
                        // SubscribePresenceStatus one at a time.
                        base.StartAutoSubscriptions(true);
                    }
                    base.ServiceState = Siemens.OptiClient.Plugins.Plugin.States.Running;

                    m_infoitemUserPresenceService.ChangeTo(ComponentStates.FullyFunctional, string.Empty, string.Empty);

                    bResult = true;
                }
            }
            catch (System.Threading.ThreadAbortException e)
            {
                // A thread abort is reported, and the method returns bResult as it stood, which is
                // false on this path.
                Failure.DoDevelopmentRequest((System.Exception)e);
            }
            catch (System.Exception ex)
            {
                bResult = false;
                Failure.DoException(ex);
            }

            TWL("InitializeUserPresence", bResult);
            return bResult;
        }
        /// <summary>
        /// Eventhandler for a change of the connected state from the management presence
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        private void ManagementPresence_ConnectedChanged(object sender, EventArgs e)
        {
            // A reconnect marks the service connected and fully functional. A loss is reported
            // only when it was connected before, so repeated disconnect events do not report it
            // again.
            if (m_managementPresence.Connected)
            {
                IsConnected = true;
                m_infoitemUserPresenceService.ChangeTo(ComponentStates.FullyFunctional);
            }
            else
            {
                if (IsConnected == true)
                {
                    IsConnected = false;
                    m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithFallback, s_sConnectionProblemText, s_sDisconnectSolutionText);
                }
            }
        }
        /// <summary>
        /// The routine to do all subscriptions
        /// </summary>
        private void DoSubscriptions()
        {
            if (m_managementPresence == null)
            {
                return;
            }

            if (m_managementPresence.Connected == false)
            {
                return;
            }
        }
        /// <summary>
        /// The routine to load all watchers to the roster
        /// </summary>
        private void LoadWatchersToRoster()
        {
            if (m_managementPresence == null)
            {
                return;
            }

            if (m_managementPresence.Connected == false)
            {
                return;
            }

            try
            {
                TWE("LoadWatchersToRoster", null);

                // Collects the users who watch the own id with permission Accepted, Blocked or
                // Requested into one list.
                List<PresenceSubscriberPresentityStatus> watchers = new List<PresenceSubscriberPresentityStatus>();

                watchers.AddRange(QuerySubscriberList(m_provider.Parameters.Connection.SymUserId, Siemens.Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Accepted));
                watchers.AddRange(QuerySubscriberList(m_provider.Parameters.Connection.SymUserId, Siemens.Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Blocked));
                watchers.AddRange(QuerySubscriberList(m_provider.Parameters.Connection.SymUserId, Siemens.Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Requested));

                foreach (PresenceSubscriberPresentityStatus watcher in watchers)
                {
                    string sId = watcher.subscriber;

                    // The own id may appear among its own watchers; it is skipped.
                    if (sId == m_provider.Parameters.Connection.SymUserId)
                    {
                        continue;
                    }

                    RosterItem item = null;

                    // An existing roster entry is reused, so its permission is updated in place.
                    Siemens.OptiClient.PresenceService.RosterItem roster = m_roster[sId];

                    if (roster == null)
                    {
                        item = new RosterItem(this, sId, GetTextForSymUserId(sId));
                    }
                    else
                    {
                        item = roster as RosterItem;
                        // An existing entry of another type stops the loop, so the remaining
                        // watchers are not processed.
                        if (item == null)
                        {
                            if (Trace.Active)
                            {
                                Trace.WriteLine("Item already in collection, but not as our roster item", "SOSPS");
                            }
                            break;
                        }
                    }

                    // Server permission to roster permission: Accepted becomes Allow, Blocked
                    // becomes Deny, Requested becomes Request. An unknown value is reported, and
                    // the item keeps its previous permission.
                    switch (watcher.status)
                    {
                        case Siemens.Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Accepted:
                            item.SetPermission(RosterItem.Permissions.Allow);
                            break;

                        case Siemens.Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Blocked:
                            item.SetPermission(RosterItem.Permissions.Deny);
                            break;

                        case Siemens.Symphonia.Services.PresenceService.PresenceManagement31.Permissions.Requested:
                            item.SetPermission(RosterItem.Permissions.Request);
                            break;
                        default:
                            Failure.DoDevelopmentRequest("Unknown permission: " + watcher.status.ToString());
                            break;
                    }
                    // The item is added even when it came from the roster.
                    m_roster.Add(item);
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
            TWL("LoadWatchersToRoster", null);
        }
        /// <summary>
        /// Returns an contact text from the userid
        /// </summary>
        /// <param name="sSymUserId">the SymUserId</param>
        /// <returns>contact name as string</returns>
        private string GetTextForSymUserId(string sSymUserId)
        {
            TWE("GetTextForUserId", "SymUserId = '" + sSymUserId + "'");
            // Falls back to the id itself when no contact has this SymUserId, so the roster always
            // has some text to show.
            string sText = sSymUserId;

            Contact contact = m_provider.GetContactBySymUserId(sSymUserId);
            if (contact != null)
            {
                sText = contact.ToString();
            }

            TWL("GetTextForUserId", "Text = '" + sText + "'");
            return sText;
        }
        #endregion

        #region Internals

        internal List<string> SubscriptionList
        {
            get
            {
                // Returns the live list, not a copy, so callers see and change the subscription
                // state directly.
                return m_listSubscriptions;
            }
        }
        #endregion

        #region Presence high level events

        /// <summary>
        /// Eventhandler for a presence prompting event 
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        public void EventBrokerService_PresencePromptingEvent(object sender,
                            Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs e)
        {
            // Events that are not prompting events are reported and ignored.
            Siemens.Symphonia.Services.EventBrokerWebService.V2PresencePromptingEvent eventDto = e.EventDto as Siemens.Symphonia.Services.EventBrokerWebService.V2PresencePromptingEvent;

            if (eventDto == null)
            {
                Failure.DoDevelopmentRequest("EventBrokerService_PresencePromptingEvent - EventDTO not convertible");
                return;
            }

            string sSubscriber = eventDto.subscriber;
            // A prompting event without a subscriber is reported and ignored.
            if (String.IsNullOrEmpty(sSubscriber))
            {
                Failure.DoDevelopmentRequest("EventBrokerService_PresencePromptingEvent - Subscriber is not filled");
                return;
            }

            TWE("EventBrokerService_PresencePromptingEvent", "Subscriber = '" + sSubscriber + "'");

            // A missing entry and an entry of another type both give null here, and both lead to a
            // new item.
            RosterItem rosterItem = m_roster[sSubscriber] as RosterItem;

            if (rosterItem == null)
            {
                rosterItem = new RosterItem(this, sSubscriber, GetTextForSymUserId(sSubscriber));
                // The own id requesting to watch itself is granted at once through
                // ChangePermission with a temporary item and is not added to the roster. This path
                // is taken only when the roster has no entry for the own id.
                if (sSubscriber == m_provider.Parameters.Connection.SymUserId)
                {
                    ChangePermission(new RosterItem(this,
                                                    sSubscriber,
                                                    GetTextForSymUserId(sSubscriber)),
                                    RosterItem.Permissions.Allow);
                    return;
                }
                else
                {
                    m_roster.Add(rosterItem);
                }
            }
            // Both new and existing entries are marked as requesting, including entries that were
            // allowed or denied before.
            rosterItem.SetPermission(RosterItem.Permissions.Request);
        }
        /// <summary>
        /// Eventhandler for user status changed event from event broker
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        public void EventBrokerService_UserStatusChanged(object sender,
                    Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs e)
        {
            Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent eventDto = e.EventDto as Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent;

            if (eventDto == null)
            {
                Failure.DoDevelopmentRequest("EventBrokerService_UserStatusChanged - EventDTO not convertible");
                return;
            }

            // The id is lowercased to match the lowercased ids under which SubscribeUserStatus set
            // the statuses.
            string sPresentity = eventDto.userId.ToLowerInvariant();

            // The server value is mapped to a UserStatus, whose lowercased name selects a
            // registered status. Example: Busy becomes "busy", the key added by
            // SetUserPresenceStates.
            PresenceManagement31.UserStatus eUserStatus = PresenceManagement31.GetUserStatus(eventDto.userStatus);
            // The guard avoids building the trace text when tracing is off.
            if (Trace.Active)
                TWE("EventBrokerService_UserStatusChanged", "Presentity = '" + sPresentity + "' - UserStatus = " + eUserStatus.ToString());

            base.SetStatus(sPresentity, base.GetStatus(eUserStatus.ToString().ToLowerInvariant()));

            // Every status event triggers this check, so every event costs one more server query.
            CheckAndUpdateSubscriptionStatus(sPresentity);

            TWL("EventBrokerService_UserStatusChanged", null);
        }

        /// <summary>
        /// In rare cases (maybe a bug in presence service) we need an external method to update the presentity´s watcher entry
        /// </summary>
        /// <param name="sPresentity">presentity</param>
        private void CheckAndUpdateSubscriptionStatus(string sPresentity)
        {
            TWE("CheckAndUpdateSubscriptionStatus", "Presentity = '" + sPresentity + "'");
            try
            {
                // Fetches every subscription in which the own user is the subscriber, whatever its
                // permission, and collects the watched presentities.
                SubscribePresentityStatusArgs oResult = m_managementPresence.GetSubscriptionsBySubscriber(m_provider.Parameters.Connection.SymUserId, PresenceManagement31.Permissions.Any);

                List<string> listWatchers = new List<string>();
                if (oResult.Successful)
                {
                    if (oResult.Subscriptions != null)
                    {
                        foreach (PresenceSubscriberPresentityStatus watcher in oResult.Subscriptions)
                        {
                            listWatchers.Add(watcher.presentity);
                        }
                    }

                    // If the presentity is not among them, the contact's presence-type addresses
                    // are removed; the formats presence, mediapresence and xmp are matched
                    // case-insensitively. When the query fails, nothing changes.
                    if (listWatchers.Contains(sPresentity) == false)
                    {
                        Contact contact = m_provider.GetContactBySymUserId(sPresentity);
                        if (contact != null)
                        {
                            if (contact.CommAddrs != null)
                            {
                                foreach (CommAddr oCommAddr in contact.CommAddrs)
                                {
                                    if (oCommAddr != null)
                                    {
                                        if ((oCommAddr.Format.ToLower() == "presence") ||
                                            (oCommAddr.Format.ToLower() == "mediapresence") ||
                                            (oCommAddr.Format.ToLower() == "xmp"))
                                        {
                                            TW("update presentity subscription status - format = '" + oCommAddr.Format + "' - international value = '" + oCommAddr.InternationalValue + "'");
                                            contact.RemoveCommAddr(oCommAddr);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Failure.DoException(e);
            }
            TWL("CheckAndUpdateSubscriptionStatus", null);
        }
        /// <summary>
        /// Raising the OwnUserPresenceStatusUpdateEvent
        /// </summary>
        /// <param name="userStatusUpdateEvent">the userStatusUpdateEvent</param>
        private void OnOwnPresenceUserStatusUpdateEvent(Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent userStatusUpdateEvent)
        {
            // Raises the event only when at least one handler is attached.
            if (OwnPresenceUserStatusUpdateEvent != null)
            {
                OwnPresenceUserStatusUpdateEvent(this, new UserStatusUpdateEventArgs(userStatusUpdateEvent));
            }
        }
        #endregion

        #region Presence middle events

        /// <summary>
        /// The routine to subscribe all statustype for the given commaddr
        /// </summary>
        /// <param name="commaddr">commaddr</param>
        /// <returns>true/false</returns>
        protected override bool SubscribePresenceStatus(CommAddr commaddr)
        {
            if (commaddr == null)
            {
                return false;
            }

            // The id is trimmed and lowercased. Example: " UserA@Host " becomes "usera@host".
            string sId = commaddr.Address.Trim().ToLowerInvariant();

            if (string.IsNullOrEmpty(sId))
            {
                return false;
            }

            if (m_bLicensed == false)
            {
                return false;
            }

            // Buffering is checked before the Running state, so ids are accepted during fast
            // startup even though InitializeUserPresence has not set Running yet.
            if (m_listStartupSubscriptions != null)
            {
                TW("UserId is buffered for userpresence-subscription - UserId = '" + sId + "'");
                m_listStartupSubscriptions.Add(sId);
                return true;
            }

            // Outside fast startup, subscriptions are refused until the service is Running.
            if (base.State != Siemens.OptiClient.Plugins.Plugin.States.Running)
            {
                return false;
            }

            // The asynchronous mode is on by default. Each id gets its own lowest-priority
            // background thread, and true is returned at once whatever the later outcome.
            if (Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.UserPresenceService.Async", 1) == 1)
            {
                System.Threading.Thread threadSubscribeUserStatus;
                threadSubscribeUserStatus = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(SubscribeUserStatus));
                threadSubscribeUserStatus.IsBackground = true;
                threadSubscribeUserStatus.Priority = System.Threading.ThreadPriority.Lowest;
                threadSubscribeUserStatus.Name = "SubscribeUserStatus.Thread - Id = '" + sId + "'";
                threadSubscribeUserStatus.Start(sId);
                return true;
            }

            // In synchronous mode, the caller gets SubscribeUserStatus's result: true only for a
            // new event broker subscription.
            return SubscribeUserStatus(sId);
        }
        /// <summary>
        /// Subscribing the user status
        /// </summary>
        /// <param name="oId">the id of the user</param>
        /// <remarks>This method is used within a thread</remarks>
        private void SubscribeUserStatus(object oId)
        {
            try
            {
                // Entry point for the subscription thread. Any exception is caught and reported,
                // because an exception that leaves a thread would end the process in .NET.
                string sId = oId as string;

                if (string.IsNullOrEmpty(sId))
                {
                    Failure.DoDevelopmentRequest("No user id for SubscribeUserStatus");
                }
                else
                {
                    SubscribeUserStatus(sId);
                }
            }
            catch (System.Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
        }
        /// <summary>
        /// Subscribing the user status
        /// </summary>
        /// <param name="sId">the id of the user</param>
        private bool SubscribeUserStatus(string sId)
        {
            TWE("SubscribeUserStatus", "Id = '" + sId + "'");

            // The status is set to unknown first, even when no subscription is made afterwards.
            base.SetStatus(sId, m_statusUnknown);

            bool bResult = false;

            try
            {
                // Requires a management object, the status handler from InitializeUserPresence and
                // a non-empty id.
                if ((m_managementPresence != null) && (m_eventhandlerUserStatusChanged != null) && (sId != string.Empty))
                {
                    if (m_managementPresence.Connected)
                    {
                        // The attempt is counted before the server call, so failures show in the
                        // limit message.
                        m_iSubscriptions++;
                        ServiceResultArgs oServiceResult;

                        oServiceResult = m_managementPresence.Subscribe(sId, m_provider.Parameters.Connection.SymUserId);

                        if (oServiceResult.Successful == true)
                        {
                            m_iSubscriptionsSuccessfull++;

                            // The broker subscription and a true result happen only for an id not
                            // yet subscribed. A repeat subscription returns false, even though the
                            // server call succeeded and the status below is still refreshed.
                            if (m_listSubscriptions.Contains(sId) == false)
                            {
                                SubscribeInEventBroker(sId, "V2PresenceStatusUpdateEvent");
                                m_listSubscriptions.Add(sId);
                                bResult = true;
                            }

                            // The current status is fetched at once instead of waiting for the
                            // first event, and the media status is subscribed on each successful
                            // call.
                            RequestUserStatusFromServer(sId);

                            m_provider.MediaPresenceService.SubscribeMediaStatus(sId);
                        }
                        else
                        {
                            Siemens.Symphonia.Services.Exceptions.SymphoniaException exSymphonia = oServiceResult.Exception as Siemens.Symphonia.Services.Exceptions.SymphoniaException;
                            if (exSymphonia == null)
                            {
                                Failure.DoDevelopmentRequest("Subscribing the user status of " + sId + " was not successful", oServiceResult.ProblemText);
                            }
                            else
                            {
                                switch (exSymphonia.ErrorType)
                                {
                                    // When the server's limit is reached, the item falls back and
                                    // shows the counts. Example: "(250/251)".
                                    case Siemens.Symphonia.Services.Exceptions.SymphoniaException.ErrorTypes.SubscriptionLimitReached:
                                        m_infoitemUserPresenceService.ChangeTo(ComponentStates.FailedWithFallback, s_sErrorSubscriptionLimitReachedText + "(" + m_iSubscriptionsSuccessfull.ToString() + "/" + m_iSubscriptions.ToString() + ")");
                                        break;
                                    default:
                                        Failure.DoDevelopmentRequest("Subscribing the user status of " + sId + " was not successful", oServiceResult.ProblemText);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException exThreadAbort)
            {
                Failure.DoStackTrace(exThreadAbort);
            }
            catch (System.Exception ex)
            {
                Failure.DoException(ex);
            }
            TWL("SubscribeUserStatus", bResult);
            return bResult;
        }
        /// <summary>
        /// Subscribing the user status for list
        /// </summary>
        /// <param name="asId">array of user ids</param>
        /// <param name="eStatusType">the status type</param>
        private void SubscribeUserStatusAll(string[] asId, PresenceManagement31.StatusTypes eStatusType)
        {
            TWE("SubscribeUserStatusAll", "Id.Count = '" + asId.Length.ToString() + "' - StatusType = '" + eStatusType.ToString() + "'");

            try
            {

                // Requires the same management object and status handler as SubscribeUserStatus.
                if ((m_managementPresence != null) && (m_eventhandlerUserStatusChanged != null))
                {
                    if (m_managementPresence.Connected)
                    {
                        // eStatusType ist nur für Sametime-Deployment relevant
                        SubscribeListResultArgs oServiceSubscribe = m_managementPresence.SubscribeList(asId, m_provider.Parameters.Connection.SymUserId);
                        if (true == oServiceSubscribe.Successful)
                        {
                            string sId;

                            // The ids the server accepted are added to the subscription list
                            // without duplicates.
                            foreach (string id in oServiceSubscribe.Presentities)
                            {
                                sId = id;
                                if (m_listSubscriptions.Contains(sId) == false)
                                {
                                    m_listSubscriptions.Add(sId);
                                }
                            }
                            // One broker subscription is made whose filter is the comma-joined
                            // list of all subscribed ids, including earlier ones. Example: ids a
                            // and b give "a,b".
                            if (m_listSubscriptions.Count > 0)
                            {
                                SubscribeInEventBroker(String.Join(",", m_listSubscriptions.ToArray()),
                                                            "V2PresenceStatusUpdateEvent");
                            }
                        }
                        else
                        {
                            // If the bulk call fails, each id is subscribed on its own, with its
                            // own server, broker and status calls.
                            TW("SubscribeUserStatusAll failed - switch to normal startup");
                            foreach (string id in asId)
                            {
                                SubscribeUserStatus(id);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Failure.DoException(ex);
            }
            TWL("SubscribeUserStatusAll", null);
        }
        /// <summary>
        /// The routine to unsubscribe all statustype for the given commaddr
        /// </summary>
        /// <param name="commaddr">commaddr</param>
        /// <returns>true/false</returns>
        protected override bool UnsubscribePresenceStatus(CommAddr commaddr)
        {
            // Unsubscribing is delegated completely; the result is false for an empty address or
            // the own id.
            return UnsubscribeUserStatus(commaddr);
        }
        /// <summary>
        /// Unsubscribing the user status
        /// </summary>
        /// <param name="commaddr">commaddr</param>
        private bool UnsubscribeUserStatus(CommAddr commaddr)
        {
            // A null or empty address is refused before any trace or server call.
            if ((commaddr == null) || (string.IsNullOrEmpty(commaddr.Address)))
            {
                return false;
            }
            string sId = commaddr.Address.Trim().ToLowerInvariant();

            TWE("UnsubscribeUserStatus", "Id = '" + sId + "'");

            bool bResult = false;

            // The own id is never unsubscribed; the call returns false.
            if (sId.ToLowerInvariant() != m_provider.Parameters.Connection.SymUserId)
            {
                // Order: event broker first (which also removes the id from the subscription
                // list), then the server, the contact's stored time zone and finally the media
                // status.
                UnSubscribeInEventBroker(sId, "V2PresenceStatusUpdateEvent");
                m_managementPresence.Unsubscribe(sId, m_provider.Parameters.Connection.SymUserId);
                RemoveUserTimeZone(sId);
                m_provider.MediaPresenceService.UnsubscribeMediaStatus(commaddr);

                bResult = true;
            }
            else
            {
                bResult = false;
            }
            TWL("UnsubscribeUserStatus", bResult);
            return bResult;
        }
        /// <summary>
        /// Updating the user status from server
        /// </summary>
        /// <param name="sId">the user id</param>
        protected void UpdatePresenceStatus3(string sId)
        {
            // Refreshes one id through the same path as after a subscription.
            RequestUserStatusFromServer(sId);
        }
        /// <summary>
        /// The routine to change the permission to the given roster item
        /// </summary>
        /// <param name="rosteritem">the roster item</param>
        /// <param name="ePermission">new permission</param>
        internal ResultArgs ChangePermission(RosterItem rosteritem, RosterItem.Permissions ePermission)
        {
            TWE("ChangePermission", "Subscriber = '" + rosteritem.Id + "' - Permission = " + ePermission.ToString());

            // The result starts as success. When there is no connection, it is returned unchanged
            // and no server call is made.
            ResultArgs result = new ResultArgs(true);

            if ((m_managementPresence != null) && (m_managementPresence.Connected))
            {
                try
                {
                    // The current server permission is read first; the action then depends on the
                    // pair of requested and current permission.
                    PermissionResultArgs31 oCurrentUserPermission = m_managementPresence.GetAcl(m_provider.Parameters.Connection.SymUserId, rosteritem.Id);
                    if (oCurrentUserPermission.Successful)
                    {
                        switch (ePermission)
                        {
                            // Clear deletes the entry when one exists as Accepted, Blocked or
                            // Requested; otherwise nothing is sent.
                            case RosterItem.Permissions.Clear:
                                switch (oCurrentUserPermission.Permission)
                                {
                                    case PresenceManagement31.Permissions.Accepted:
                                    case PresenceManagement31.Permissions.Blocked:
                                    case PresenceManagement31.Permissions.Requested:
                                        result = m_managementPresence.DeleteAcl(m_provider.Parameters.Connection.SymUserId, rosteritem.Id);
                                        break;
                                    default: // all others are an error we can not handle
                                        break;
                                }
                                break;
                            // Allow: no entry creates one as Accepted, Blocked or Requested is
                            // accepted, and Accepted is left as it is.
                            case RosterItem.Permissions.Allow:
                                switch (oCurrentUserPermission.Permission)
                                {
                                    case PresenceManagement31.Permissions.Any: // case not possible at this context
                                        result = m_managementPresence.SetAcl(m_provider.Parameters.Connection.SymUserId, rosteritem.Id, PresenceManagement31.Permissions.Accepted);
                                        break;
                                    case PresenceManagement31.Permissions.Accepted: // already having Accepted
                                        break;
                                    case PresenceManagement31.Permissions.Blocked: // change of mind
                                        result = m_managementPresence.AcceptSubscriber(m_provider.Parameters.Connection.SymUserId, rosteritem.Id);
                                        break;
                                    case PresenceManagement31.Permissions.Requested: // just approve
                                        result = m_managementPresence.AcceptSubscriber(m_provider.Parameters.Connection.SymUserId, rosteritem.Id);
                                        break;
                                    default: // all others are an error we can not handle
                                        break;
                                }
                                break;
                            // Request sends nothing to the server, but the re-read below still
                            // brings the item in line with the server.
                            case RosterItem.Permissions.Request:
                                // not yet supported from OptiClient
                                break;
                            // Deny mirrors Allow: no entry creates one as Blocked, Accepted or
                            // Requested is blocked, and Blocked is left as it is.
                            case RosterItem.Permissions.Deny:
                                switch (oCurrentUserPermission.Permission)
                                {
                                    case PresenceManagement31.Permissions.Any: // Case not possible at this context
                                        result = m_managementPresence.SetAcl(m_provider.Parameters.Connection.SymUserId, rosteritem.Id, PresenceManagement31.Permissions.Blocked);
                                        break;
                                    case PresenceManagement31.Permissions.Accepted: // Deny access to a presentity who already had access
                                        result = m_managementPresence.BlockSubscriber(m_provider.Parameters.Connection.SymUserId, rosteritem.Id);
                                        break;
                                    case PresenceManagement31.Permissions.Blocked: // Already having Denied
                                        break;
                                    case PresenceManagement31.Permissions.Requested: // Deny access to a presentity that is requesting access
                                        result = m_managementPresence.BlockSubscriber(m_provider.Parameters.Connection.SymUserId, rosteritem.Id);
                                        break;
                                    default: // all others are an error we can not handle
                                        break;
                                }
                                break;
                        }
                        // After a successful change the permission is read again and copied to the
                        // item. Example: Deny on Requested calls BlockSubscriber, the re-read
                        // gives Blocked, the item becomes Deny and the result stays successful.
                        if (result.Successful)
                        {
                            PermissionResultArgs31 oPermissionResult = m_managementPresence.GetAcl(m_provider.Parameters.Connection.SymUserId, rosteritem.Id);
                            if (oPermissionResult.Successful)
                            {
                                switch (oPermissionResult.Permission)
                                {
                                    // No entry left on the server, the usual outcome of Clear,
                                    // removes the item from the roster.
                                    case PresenceManagement31.Permissions.Any:
                                        m_roster.Remove(rosteritem);
                                        break;
                                    case PresenceManagement31.Permissions.Accepted:
                                        rosteritem.SetPermission(RosterItem.Permissions.Allow);
                                        // If the server ends in another permission than requested,
                                        // this is reported and the result becomes a failure; the
                                        // item still takes the server's actual permission.
                                        if (ePermission != RosterItem.Permissions.Allow)
                                        {
                                            Failure.DoDevelopmentRequest("Changing '" + rosteritem.Id + "' from " + oCurrentUserPermission.Permission.ToString() + " to " + ePermission.ToString() + " was not successful.");
                                            result = new ResultArgs((Exception)null, "The result permission is not the permission, that were expected", (string)null);
                                        }
                                        break;
                                    case PresenceManagement31.Permissions.Blocked:
                                        rosteritem.SetPermission(RosterItem.Permissions.Deny);
                                        if (ePermission != RosterItem.Permissions.Deny)
                                        {
                                            Failure.DoDevelopmentRequest("Changing '" + rosteritem.Id + "' from " + oCurrentUserPermission.Permission.ToString() + " to " + ePermission.ToString() + " was not successful.");
                                            result = new ResultArgs((Exception)null, "The result permission is not the permission, that were expected", (string)null);
                                        }
                                        break;
                                    case PresenceManagement31.Permissions.Requested:
                                        rosteritem.SetPermission(RosterItem.Permissions.Request);
                                        if (ePermission != RosterItem.Permissions.Request)
                                        {
                                            Failure.DoDevelopmentRequest("Changing '" + rosteritem.Id + "' from " + oCurrentUserPermission.Permission.ToString() + " to " + ePermission.ToString() + " was not successful.");
                                            result = new ResultArgs((Exception)null, "The result permission is not the permission, that were expected", (string)null);
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // A failed re-read is returned as the result.
                                result = oPermissionResult;
                            }
                        }
                    }
                    else
                    {
                        // A failed first read is returned as the result, and nothing is changed.
                        result = oCurrentUserPermission;
                    }
                }
                catch (Exception e)
                {
                    // An exception is reported, and the result keeps whatever value it had when
                    // the exception occurred.
                    Failure.DoException(e);
                }
            }
            TWL("ChangePermission", result);
            return result;
        }
        /// <summary>
        /// The routine to get the ACL from the given user id from the server
        /// </summary>
        /// <param name="UserId">the user id</param>
        /// <returns>the server result</returns>
        internal PermissionResultArgs31 GetAcl(string UserId)
        {
            // Reads the permission between the own id and the given user straight from the current
            // management object.
            return m_managementPresence.GetAcl(m_provider.Parameters.Connection.SymUserId, UserId);
        }
        /// <summary>
        /// Getting the user status 
        /// </summary>
        /// <param name="presentity">user id</param>
        /// <param name="watcher">watchers user id</param>
        /// <returns></returns>
        private Siemens.Symphonia.Services.PresenceWebService31.PresenceStatus GetPresenceStatus(string presentity, string watcher)
        {
            Siemens.Symphonia.Services.PresenceWebService31.PresenceStatus[] presenceStatus = null;

            try
            {
                // Besides the status, the presentity's time zone and location are read and written
                // into its contact as a side effect.
                if ((m_managementPresence != null) && (m_managementPresence.Connected))
                {
                    string[] presentities = new string[] { presentity };
                    presenceStatus = m_managementPresence.GetPresenceStatus(presentities, watcher);

                    Siemens.Symphonia.Services.PresenceWebService31.PresenceUserDataEntry oResult = m_managementPresence.GetUserTimeZone(presentity);
                    if (oResult != null)
                    {
                        SetUserTimeZone(presentity, oResult.value);
                    }

                    oResult = m_managementPresence.GetUserLocation(presentity);
                    if (oResult != null)
                    {
                        SetUserLocation(presentity, oResult.value);
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
            // Returns the first entry, or null when the call failed, returned nothing or there was
            // no connection.
            if (presenceStatus == null || presenceStatus.Length == 0)
            {
                return null;
            }
            return presenceStatus[0];
        }
        /// <summary>
        /// Sets the presence user status
        /// </summary>
        /// <param name="sPresentity">presentity id</param>
        /// <param name="eUserStatus">the user status</param>
        private ResultArgs SetPresenceUserStatus(string sPresentity, PresenceManagement31.UserStatus eUserStatus)
        {
            TWE("SetPresenceUserStatus", "Presentity = '" + sPresentity + "' - UserStatus = '" + eUserStatus.ToString() + "'");

            // Starts as a failure result, so without a connection the caller gets the "not
            // connected" result; an exception is wrapped into the result.
            ResultArgs oResult = new ResultArgs("The server is not connected.");
            try
            {
                if ((m_managementPresence != null) && (m_managementPresence.Connected))
                {
                    oResult = m_managementPresence.SetUserPresenceStatus(sPresentity, eUserStatus);
                }
            }
            catch (Exception e)
            {
                oResult = new ResultArgs(e);
                Failure.DoException(e);
            }

            return oResult;
        }
        /// <summary>
        /// Sets an additional text for user presence
        /// </summary>
        /// <param name="sPresentity">presentity id</param>
        /// <param name="sAdditionalText">the user status</param>
        private ResultArgs SetOwnAdditionalText(string sPresentity, string sAdditionalText)
        {
            // Starts as a failure result. Unlike SetPresenceUserStatus, an exception leaves this
            // preset result in place.
            ResultArgs result = new ResultArgs("The server is not connected");

            try
            {
                if ((m_managementPresence != null) && (m_managementPresence.Connected))
                {
                    result = m_managementPresence.OverrideUserFreeFormNote(sPresentity, sAdditionalText);
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }

            return result;
        }
        /// <summary>
        /// Returns the subscription list of subscriber
        /// </summary>
        /// <param name="subscriber">subscriber</param>
        /// <returns></returns>
        /// <remarks>Not in use for PridaLor</remarks>
        public string[] QuerySubscriptionList(string subscriber)
        {
            string[] subcriptionList = null;

            try
            {
                if ((m_managementPresence != null) && (m_managementPresence.Connected))
                {
                    // not in use for PridaLor
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }

            return subcriptionList;
        }
        #endregion

        #region CommAddrsControl

        /// <summary>
        /// Create an commaddr contol for every known communication address
        /// </summary>
        /// <param name="iContactId">id of the related contact</param>
        /// <returns>IEnumerable of Control</returns>
        [System.Obsolete("Please use CreateCommAddrsControls(Base.Contacts.Contact contact)")]
        public override System.Collections.Generic.IEnumerable<Siemens.OptiClient.Base.CommAddrsControl> CreateCommAddrsControls(int iContactId)
        {
            // Yields an empty sequence, so this service adds no address controls.
            yield break;
        }
        /// <summary>
        /// Create an commaddr contol for every known communication address
        /// </summary>
        /// <param name="contact">the related contact</param>
        /// <returns>IEnumerable of Control</returns>
        public override System.Collections.Generic.IEnumerable<Siemens.OptiClient.Base.CommAddrsControl> CreateCommAddrsControls(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            // Yields an empty sequence for any contact, so this service adds no address controls.
            yield break;
        }
        #endregion

        #region EventBroker

        /// <summary>
        /// The subscribe to event broker routine to subscribe the subscription
        /// </summary>
        /// <param name="sNewFilter">Name of filter</param>
        /// <param name="sEventClass">event class</param>
        /// <returns>filter string</returns>
        private string SubscribeInEventBroker(string sNewFilter, string sEventClass)
        {
            string sResult = "";

            // Every subscription uses the same status handler, so all updates arrive in
            // EventBrokerService_UserStatusChanged. The filter is either one id or a comma-joined
            // list.
            sResult = m_serviceEventBroker.Subscribe(sEventClass, sNewFilter,
                                                                m_eventhandlerUserStatusChanged);

            return sResult;
        }
        /// <summary>
        /// The unsubscribe to event broker routine to unsubscribe the subscription
        /// </summary>
        /// <param name="sFilter">event filter</param>
        /// <param name="sEventClass">event class</param>
        /// <returns>true/false</returns>
        private bool UnSubscribeInEventBroker(string sFilter, string sEventClass)
        {
            bool bResult = false;
            try
            {

                // The id is removed from the list first, so the count below reflects the state
                // after removal.
                if (m_listSubscriptions.Contains(sFilter))
                {
                    m_listSubscriptions.Remove(sFilter);
                }

                // The last argument is true only when the list became empty. Example: with a and b
                // subscribed, removing a passes false, and then removing b passes true.
                if (m_listSubscriptions.Count == 0)
                {
                    m_serviceEventBroker.UnSubscribe(sFilter, sEventClass, m_eventhandlerUserStatusChanged, true);
                }
                else
                {
                    m_serviceEventBroker.UnSubscribe(sFilter, sEventClass, m_eventhandlerUserStatusChanged, false);
                }
                bResult = true;
            }
            catch (System.Exception e)
            {
                Failure.DoException(e);
            }
            return bResult;
        }
        #endregion

        #region Helper routine

        /// <summary>
        /// Requesting the user status
        /// </summary>
        /// <param name="sId">user id</param>
        private void RequestUserStatusFromServer(string sId)
        {
            try
            {
                Siemens.Symphonia.Services.PresenceWebService31.PresenceStatus presenceStatus = null;
                presenceStatus = GetPresenceStatus(sId, m_provider.Parameters.Connection.SymUserId);

                // Nothing changes when GetPresenceStatus returned null. Otherwise the status is
                // set under the id the server returned, together with its free-form note.
                if (presenceStatus != null)
                {
                    PresenceManagement31.UserStatus eStatus = PresenceManagement31.GetUserStatus(presenceStatus.userStatus);
                    Siemens.OptiClient.PresenceService.Status status = GetStatus(eStatus.ToString().ToLowerInvariant());
                    SetStatus(presenceStatus.userId, status, presenceStatus.freeFormNote);
                }
            }
            catch (System.Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
        }
        /// <summary>
        /// Requesting the user status for all ids
        /// </summary>
        /// <param name="sIds">array of user ids</param>
        private void GetAllUserStatusFromServer(string[] sIds)
        {
            TWE("GetAllUserStatusFromServer", "Id.Count = " + sIds.Length.ToString());

            try
            {
                if ((m_managementPresence != null) && (m_managementPresence.Connected))
                {
                    // One bulk request returns status, time zone and note for all ids.
                    UserPresenceStatusResultArgs31 oServiceResult = m_managementPresence.GetUserPresenceStatus(m_provider.Parameters.Connection.SymUserId, sIds);

                    if (oServiceResult.Successful)
                    {
                        foreach (Siemens.Symphonia.Services.PresenceWebService31.PresenceUserStatus presenceStatus in oServiceResult.PresenceUserStates)
                        {
                            PresenceManagement31.UserStatus eStatus = PresenceManagement31.GetUserStatus(presenceStatus.userStatus);
                            Siemens.OptiClient.PresenceService.Status status = GetStatus(eStatus.ToString().ToLowerInvariant());
                            SetUserTimeZone(presenceStatus.userId, presenceStatus.timezone);
                            SetStatus(presenceStatus.userId, status, presenceStatus.note);
                        }
                    }
                    else
                    {
                        // If the bulk request fails, each id is fetched on its own through
                        // RequestUserStatusFromServer.
                        TW("GetAllUserStatusFromServer failed, switch to nomal startup");
                        foreach (string id in sIds)
                        {
                            RequestUserStatusFromServer(id);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Failure.DoException(ex);
            }
            TWL("GetAllUserStatusFromServer", null);
        }
        /// <summary>
        /// The routine returns the watchers and their permissions for the given Id
        /// </summary>
        /// <param name="sPresentity">the Id</param>
        /// <param name="ePermission">the permission, that have to be looking for</param>
        /// <returns>list of watcher names</returns>
        public PresenceSubscriberPresentityStatus[] QuerySubscriberList(string sPresentity, PresenceManagement31.Permissions ePermission)
        {
            Siemens.Symphonia.Services.PresenceWebService31.PresenceSubscriberPresentityStatus[] subscriptionList = null;

            try
            {
                // Returns null when there is no connection or the call throws.
                if ((m_managementPresence != null) && (m_managementPresence.Connected))
                {
                    subscriptionList = m_managementPresence.GetSubscriptionsForPresentity(sPresentity, ePermission);
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
            return subscriptionList;
        }
        #endregion

        #region properties

        /// <summary>
        /// The property of the Provider for the userpresence service
        /// </summary>
        internal SharedServicesProvider Provider
        {
            get
            {
                return m_provider;
            }
        }

        /// <summary>
        /// The property of the DeploymentMode of the PridaLor server (Sametime, SIP, Both)
        /// </summary>
        internal PresenceManagement31.DeploymentMode DeploymentMode
        {
            get
            {
                // Keeps its default value until the first successful GetDeploymentMode in
                // InitializeUserPresence.
                return m_eDeploymentMode;
            }
        }
        /// <summary>
        /// The property of the presence management
        /// </summary>
        internal PresenceManagement31 PresenceManagement
        {
            get
            {
                // May be null before the first initialisation, and is replaced by a new instance
                // on each connection attempt.
                return m_managementPresence;
            }
        }
        /// <summary>
        /// Sets the user location to the related contact
        /// </summary>
        /// <param name="sId">the id</param>
        /// <param name="sLocation">the location</param>
        private void SetUserLocation(string sId, string sLocation)
        {
            TWE("SetUserLocation", "Id = '" + sId + "' - Location = '" + sLocation + "'");

            // Contacts are matched by their SymUserId custom field, and only a single match is
            // updated; no match or several matches are only traced.
            Contact[] listContacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);
            switch (listContacts.Length)
            {
                case 0:
                    TWL("SetUserLocation", "None contact was found");
                    break;

                case 1:
                    Contact contact = listContacts[0];
                    contact.CustomFields.Set("Location", sLocation);
                    TWL("SetUserLocation", sLocation);
                    break;

                default:
                    TWL("SetUserLocation", "Multiple (" + listContacts.Length.ToString() + ") contacts were found");
                    break;
            }
        }
        /// <summary>
        /// Sets the userTimeZone to the related contact
        /// </summary>
        /// <param name="sId">the id</param>
        /// <param name="sTimeZone">the userTimeZone</param>
        private void SetUserTimeZone(string sId, string sTimeZone)
        {
            TWE("SetUserTimeZone", "Id = '" + sId + "' - TimeZone = '" + sTimeZone + "'");

            // Only a single matching contact is updated. It stores the UTC offset from
            // GetDeltaTimeZone, not the zone id.
            Contact[] listContacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);
            switch (listContacts.Length)
            {
                case 0:
                    TWL("SetTimeZoneCustomField", "None contact was found");
                    break;
                case 1:
                    Contact contact = listContacts[0];
                    contact.CustomFields.Set("TimeZone", GetDeltaTimeZone(sTimeZone));
                    TWL("SetTimeZoneCustomField", "TimeZone was set");
                    break;
                default:
                    TWL("SetTimeZoneCustomField", "Multiple (" + listContacts.Length.ToString() + ") contacts were found");
                    break;
            }
        }
        /// <summary>
        /// Removes the userTimeZone from the related contact
        /// </summary>
        /// <param name="sId">the id</param>
        private void RemoveUserTimeZone(string sId)
        {
            TWE("RemoveUserTimeZone", "Id = '" + sId + "'");

            // Removes the stored offset only when exactly one contact matches; no match or several
            // matches are only traced.
            Contact[] listContacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);
            int iCount = listContacts.Length;
            switch (iCount)
            {
                case 0:
                    {
                        TWL("RemoveUserTimeZone", "None contact was found");
                        break;
                    }
                case 1:
                    {
                        Contact contact = listContacts[0];
                        if (contact.CustomFields.ContainsKey("TimeZone"))
                        {
                            contact.CustomFields.Remove("TimeZone");
                        }
                        TWL("RemoveUserTimeZone", "TimeZone was removed");
                        break;
                    }
                default:
                    {
                        TWL("RemoveUserTimeZone", "Multiple (" + iCount.ToString() + ") contacts were found");
                        break;
                    }
            }
        }
        /// <summary>
        /// Returns the deltaTimeZone of the given userTimeZone
        /// </summary>
        /// <param name="sTimeZone">the userTimeZone</param>
        /// <returns></returns>
        private string GetDeltaTimeZone(string sTimeZone)
        {
            TWE("GetDeltaTimeZone", "TimeZone = '" + sTimeZone + "'");
            try
            {
                PublicDomain.TzTimeZone oTzTimeZone = PublicDomain.TzTimeZone.GetTimeZone(sTimeZone);

                if (oTzTimeZone != null)
                {
                    // The offset is taken at the current local time, so daylight saving applies as
                    // of now and the stored value is not refreshed later. Example: a zone one hour
                    // ahead of UTC gives "01:00:00", one five hours behind gives "-05:00:00".
                    TimeSpan oUtcOffset = oTzTimeZone.GetUtcOffset(PublicDomain.TzTimeZone.CurrentTimeZone.Now.DateTimeLocal);
                    TWL("GetTimeZoneDelta", oUtcOffset);
                    return oUtcOffset.ToString();
                }
            }
            catch (System.Exception e)
            {
                Failure.DoDevelopmentRequest(e, "GetDeltaTimeZone");
            }
            // An unknown zone or an exception gives an empty string, which is then stored as the
            // contact's time zone.
            TWL("GetDeltaTimeZone", "");
            return "";
        }
        /// <summary>
        /// Sets the user presence states
        /// </summary>
        /// <param name="DeploymentMode">the deployment mode</param>
        /// <remarks>The user presence states depends on the deployment mode</remarks>
        private void SetUserPresenceStates(PresenceManagement31.DeploymentMode DeploymentMode)
        {
            TWE("SetUserPresenceStates", "DeploymentMode = " + DeploymentMode.ToString());

            // The first argument to AddStatus is false for the three fallback statuses and true
            // for the others; each key is the lowercased UserStatus name.
            switch (DeploymentMode)
            {
                // Both modes register the same set of statuses.
                case PresenceManagement31.DeploymentMode.DualMode:
                case PresenceManagement31.DeploymentMode.SipOnly:

                    m_statusUndefined = AddStatus(false, PresenceManagement31.UserStatus.away.ToString().ToLowerInvariant(), s_sUser_UserPresenceStatusAway);
                    m_statusUnknown = AddStatus(false, PresenceManagement31.UserStatus.Notset.ToString().ToLowerInvariant(), s_sUserPresenceStatusUnavailable);
                    m_statusUnavailable = AddStatus(false, PresenceManagement31.UserStatus.Offline.ToString().ToLowerInvariant(), s_sUserPresenceStatusUnavailable);

                    AddStatus(true, PresenceManagement31.UserStatus.Available.ToString().ToLowerInvariant(), s_sUserPresenceStatusAvailable);
                    AddStatus(true, PresenceManagement31.UserStatus.DND.ToString().ToLowerInvariant(), s_sUserPresenceStatusDoNotDisturb);
                    AddStatus(true, PresenceManagement31.UserStatus.BRB.ToString().ToLowerInvariant(), s_sUserPresenceStatusBeRightBack);
                    AddStatus(true, PresenceManagement31.UserStatus.Busy.ToString().ToLowerInvariant(), s_sUserPresenceStatusBusy);
                    AddStatus(true, PresenceManagement31.UserStatus.InMeeting.ToString().ToLowerInvariant(), s_sUserPresenceStatusInMeeting);
                    break;

                // This mode and unknown modes are only reported; the fallback status fields keep
                // their earlier values.
                case PresenceManagement31.DeploymentMode.Sametime:
                    Failure.DoDevelopmentRequest("DeploymentMode 'Sametime' is unsupported!");
                    break;

                case PresenceManagement31.DeploymentMode.SipXmpp:
                    // In this mode the undefined and unknown fallbacks use the same SIPXMPPAway
                    // key, and SIPXMPPUnknown is shown with the away text.
                    m_statusUndefined = AddStatus(false, PresenceManagement31.UserStatus.SIPXMPPAway.ToString().ToLowerInvariant(), s_sUserPresenceStatusUnavailable);
                    m_statusUnknown = AddStatus(false, PresenceManagement31.UserStatus.SIPXMPPAway.ToString().ToLowerInvariant(), s_sUserPresenceStatusUnavailable);
                    m_statusUnavailable = AddStatus(false, PresenceManagement31.UserStatus.SIPXMPPOffline.ToString().ToLowerInvariant(), s_sUserPresenceStatusUnavailable);

                    AddStatus(true, PresenceManagement31.UserStatus.SIPXMPPAvailable.ToString().ToLowerInvariant(), s_sUserPresenceStatusAvailable);
                    AddStatus(true, PresenceManagement31.UserStatus.SIPXMPPDND.ToString().ToLowerInvariant(), s_sUserPresenceStatusDoNotDisturb);
                    AddStatus(true, PresenceManagement31.UserStatus.SIPXMPPBRB.ToString().ToLowerInvariant(), s_sUserPresenceStatusBeRightBack);
                    AddStatus(true, PresenceManagement31.UserStatus.SIPXMPPBusy.ToString().ToLowerInvariant(), s_sUserPresenceStatusBusy);
                    AddStatus(true, PresenceManagement31.UserStatus.SIPXMPPUnknown.ToString().ToLowerInvariant(), s_sUser_UserPresenceStatusAway);
                    break;

                default:
                    Failure.DoDevelopmentRequest("Unknown DeploymentMode = " + DeploymentMode.ToString());
                    break;
            }
            TWL("SetUserPresenceStates", DeploymentMode);
        }
        #endregion

        #region Trace

        /// <summary>
        /// The entry trace
        /// </summary>
        /// <param name="sName">name of the method</param>
        /// <param name="sParameters">parameters of the method</param>
        private void TWE(string sName, string sParameters)
        {
            // Produces "Name (E)", or "Name (E) - parameters" when parameters are given.
            if (string.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E)");
                return;
            }
            TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// The exit trace
        /// </summary>
        /// <param name="sName">name of the method</param>
        /// <param name="oReturn">return value for the method</param>
        private void TWL(string sName, object oReturn)
        {
            // Produces "Name (L)", or "Name (L) - Return = value" using the value's ToString.
            if (oReturn == null)
            {
                TW(sName + " (L)");
                return;
            }
            TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        /// <summary>
        /// The normal trcace
        /// </summary>
        /// <param name="sText">the text trace</param>
        private void TW(string sText)
        {
            // Writes only when tracing is active, under the "SSUPS" category. Callers still build
            // their strings before this check.
            if (Trace.Active == false)
            {
                return;
            }
            Trace.WriteLine(sText, "SSUPS");
        }
        
        #endregion

        #region private Language texts

        /// <summary>
        /// Resolved once when the type is initialised, so these texts are ready before the
        /// constructor passes one of them to the base class.
        /// </summary>
        private static readonly string s_sUserPresenceStatusAvailable = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.Available.Text", "Verfügbar");
        private static readonly string s_sUserPresenceStatusInMeeting = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.InMeeting.Text", "In einer Besprechung");
        private static readonly string s_sUserPresenceStatusBeRightBack = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.BeRightBack.Text", "Bin gleich zurück");
        private static readonly string s_sUserPresenceStatusDoNotDisturb = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.DoNotDisturb.Text", "Bitte nicht stören");
        private static readonly string s_sUserPresenceStatusBusy = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.Busy.Text", "Beschäftigt");
        private static readonly string s_sUser_UserPresenceStatusAway = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.Away.Text", "Abwesend");
        private static readonly string s_sUserPresenceStatusUnknown = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.Unknown.Text", "Unbekannt");
        private static readonly string s_sUserPresenceStatusUnavailable = Siemens.Runtime.Lng.GetString("UserPresenceService", "statusUserPresence.Unavailable.Text", "Nicht verfügbar");
        private static readonly string s_sDisconnectText = Siemens.Runtime.Lng.GetString("UserPresenceService", "DisconnectText.Text", "UserPresenceService is not connected");
        private static readonly string s_sDisconnectSolutionText = Siemens.Runtime.Lng.GetString("UserPresenceService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string s_sPridaLorUserStatusText = Siemens.Runtime.Lng.GetString("UserPresenceService", "Text", "PridaLor User Status beobachten");
        private static readonly string s_sConnectionProblemText = Siemens.Runtime.Lng.GetString("UserPresenceService", "ConnectionProblemText.Text", "UserPresenceService service has lost the connection to the PridaLor server.");
        private static readonly string s_sInitialisationProblemText = Siemens.Runtime.Lng.GetString("UserPresenceService", "InitialisationProblemText.Text", "User presence service initialisation problem.");
        private static readonly string s_sInitialisationSolutionText = Siemens.Runtime.Lng.GetString("UserPresenceService", "InitialisationSolutionText.Text", "Please restart this application.");

        /// <summary>
        /// These four are not readonly, but nothing in this class assigns them after
        /// initialisation.
        /// </summary>
        private static string s_sErrorNoLicensePluginText = Siemens.Runtime.Lng.GetString("UserPresenceService", "errorNoLicensePlugin.Text", "Das Lizensierungsmodul konnte nicht gefunden werden.");
        private static string s_sErrorNoLicensePluginSolution = Siemens.Runtime.Lng.GetString("UserPresenceService", "errorNoLicensePlugin.Solution", "Fügen Sie das Lizensierungsmodul hinzu.");
        private static string s_sErrorNoLicenseText = Siemens.Runtime.Lng.GetString("UserPresenceService", "errorNoLicense.Text", "Die Lizenz ist nicht verfügbar oder gültig.");
        private static string s_sErrorSubscriptionLimitReachedText = Siemens.Runtime.Lng.GetString("UserPresenceService", "errorSubscriptionLimitReached.Text", "Die maximale Anzahl an Benutzer-Status-Beobachtungen wurde überschritten.");

        #endregion
    }
}

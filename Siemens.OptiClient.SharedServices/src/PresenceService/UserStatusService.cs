/*
 * Keeps the signed-in user's presence status in step with a presence server and, when a registry
 * switch is set, with the local Lync client. A provider connect starts a background thread that
 * waits for a license, connects with backoff, reads the deployment mode, registers the matching
 * status list and subscribes to the user's own status through the event broker. Pushed events then
 * update the own status, raise OwnPresenceUserStatusUpdateEvent and can push the status on to
 * Lync. Calls, screensaver and session lock move an available user to busy or be-right-back and
 * later restore the saved previous status. m_managementPresence, m_eDeploymentMode and
 * m_listSubscriptions are the state that all paths share.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using System.Linq;

using Siemens.Platform.Services;
using Siemens.Platform.Licensing;

using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.PresenceService;
using Siemens.Symphonia.Services.PresenceWebService31;
using Siemens.Symphonia.Services.EventBrokerWebService;

using Siemens.OptiClient.Base;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.PresenceService;

using Lync = Microsoft.Lync.Model;

using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Runtime.Threading;

using Siemens.OptiClient.Runtime;


namespace Siemens.OptiClient.SharedServices.PresenceService
{
    /// <summary>
    /// Class for all functions of the UserStatusService
    /// </summary>
    public class UserStatusService : Siemens.OptiClient.PresenceService.StatusService, IPresenceStatus
    {
        #region ### objects
        /// <summary>
        /// Set by casting the constructor argument. It supplies connection parameters, the event
        /// broker, the contact directory and own-presence publishing. Its instance is also the lock
        /// object for the call and screensaver status switches.
        /// </summary>
        private SharedServicesProvider m_provider;
        /// <summary>
        /// The server session. InitializeUserStatus replaces it with a new instance on every
        /// connect attempt, so the other methods check it for null and Connected before they use
        /// it.
        /// </summary>
        private PresenceManagement31 m_managementPresence;
        /// <summary>
        /// Runs Start off the caller's thread; Provider_Connected starts it and Stopp stops it.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread;

        /// <summary>
        /// Created only after a supported deployment mode is found. SubscribeUserStatus refuses to
        /// subscribe while it is null, and the same delegate instance is passed to every event
        /// broker subscribe and unsubscribe call so that they match.
        /// </summary>
        private System.EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs> m_eventhandlerUserStatusChanged;

        /// <summary>
        /// Holds the status registered with false as its first argument: osc_unavailable, or
        /// ocsappearoffline when Lync sync is off.
        /// </summary>
        private Siemens.OptiClient.PresenceService.Status m_statusUnavailable;
        /// <summary>
        /// Chooses the status id family, osc_ or ocs, used by GetStatusByString, GetStringById and
        /// the call and screensaver switches. It is set once GetDeploymentMode succeeds.
        /// </summary>
        private PresenceManagement31.DeploymentMode m_eDeploymentMode;

        #region ## strings
        /// <summary>
        /// Display texts are static readonly, so each lookup runs once when the type is
        /// initialized; this first group labels the statuses registered for the Emailit and OSC_V2
        /// modes.
        /// </summary>
        private static readonly string l_sUserPresenceStatusAvailable =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "statusUserPresence.Available.Text", "Verfügbar");
        private static readonly string l_sUserPresenceStatusInMeeting =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "statusUserPresence.InMeeting.Text", "In einer Besprechung");
        private static readonly string l_sUserPresenceStatusBeRightBack =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "statusUserPresence.BeRightBack.Text", "Bin gleich zurück");
        private static readonly string l_sUserPresenceStatusDoNotDisturb =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "statusUserPresence.DoNotDisturb.Text", "Bitte nicht stören");
        private static readonly string l_sUserPresenceStatusBusy =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "statusUserPresence.Busy.Text", "Beschäftigt");
        private static readonly string l_sUserPresenceStatusUnknown =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "statusUserPresence.Unknown.Text", "Unbekannt");
        private static readonly string l_sUserPresenceStatusUnavailable =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "statusUserPresence.Unavailable.Text", "Nicht verfügbar");

        /// <summary>
        /// Labels for the OCS2007R2 status list. The call, screensaver and Lync paths also use
        /// these texts when they build osc_ statuses.
        /// </summary>
        private static readonly string l_sOCS_UserPresenceStatusAvailable =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "OCS_statusUserPresence.Available.Text", "Verfügbar");
        private static readonly string l_sOCS_UserPresenceStatusAway =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "OCS_statusUserPresence.Away.Text", "Abwesend");
        private static readonly string l_sOCS_UserPresenceStatusBeRightBack =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "OCS_statusUserPresence.BeRightBack.Text", "Bin gleich zurück");
        private static readonly string l_sOCS_UserPresenceStatusDoNotDisturb =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "OCS_statusUserPresence.DoNotDisturb.Text", "Bitte nicht stören");
        private static readonly string l_sOCS_UserPresenceStatusBusy =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "OCS_statusUserPresence.Busy.Text", "Beschäftigt");
        private static readonly string l_sOCS_UserPresenceStatusUnknown =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "OCS_statusUserPresence.Unknown.Text", "Unbekannt");
        private static readonly string l_sOCS_UserPresenceStatusAppearOffline =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "OCS_statusUserPresence.AppearOffline.Text", "Nicht verfügbar");               

        /// <summary>
        /// Shown on the info item while InitializeUserStatus retries a failed connect.
        /// </summary>
        private static readonly string l_sDisconnectText =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "DisconnectText.Text", "UserStatusService is not connected");
        private static readonly string l_sDisconnectSolutionText =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "DisconnectSolutionText.Text", "Reconnect for this service is started");

        /// <summary>
        /// The service's display name, passed to the base constructor.
        /// </summary>
        private static readonly string l_sPridaLorUserStatusText =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "Text", "PridaLor User Status");
        /// <summary>
        /// Shown when ManagementPresence_ConnectedChanged reports a lost connection.
        /// </summary>
        private static readonly string l_sConnectionProblemText =
                Siemens.Runtime.Lng.GetString(
                        "UserStatusService", "ConnectionProblemText.Text", "UserStatusService service has lost the connection to the PridaLor server.");

        /// <summary>
        /// License problem texts that Start writes into the info item before it retries.
        /// </summary>
        private static String l_sErrorNoLicensePluginText =
            Siemens.Runtime.Lng.GetString(
                "UserStatusService", "errorNoLicensePlugin.Text", "Das Lizensierungsmodul konnte nicht gefunden werden.");
        private static String l_sErrorNoLicensePluginSolution =
            Siemens.Runtime.Lng.GetString(
                "UserStatusService", "errorNoLicensePlugin.Solution", "Fügen Sie das Lizensierungsmodul hinzu.");
        private static String l_sErrorNoLicenseText =
            Siemens.Runtime.Lng.GetString(
                "UserStatusService", "errorNoLicense.Text", "Die Lizenz ist nicht verfügbar oder gültig.");
        /// <summary>
        /// Set on the info item when the server rejects a subscription with
        /// SubscriptionLimitReached.
        /// </summary>
        private static String l_sErrorSubscriptionLimitReachedText =
            Siemens.Runtime.Lng.GetString(
                "UserStatusService", "errorSubscriptionLimitReached.Text", "Die maximale Anzahl an Benutzer-Status-Beobachtungen wurde überschritten.");
        #endregion

        #region ## infoitems
        /// <summary>
        /// Component health entry for this service. Start adds it to the provider, Stopp removes
        /// it, and every connect, license and subscription outcome is written into it.
        /// </summary>
        private InfoItem m_infoitemUserStatusService = new InfoItem(
            "SSUSS", ComponentStates.Ok, "", "");
        #endregion

        /// <summary>
        /// Ids that already hold an event broker subscription. Entries are lower-level than the
        /// server subscription: SubscribeUserStatus adds an id only once, UnSubscribeInEventBroker
        /// removes it, and Stopp clears the list.
        /// </summary>
        List<String> m_listSubscriptions = new List<string>();
        #endregion

        #region ### events
        /// <summary>
        /// Raised only for status events about the signed-in user, after OwnStatus has been
        /// updated.
        /// </summary>
        internal event EventHandler<UserStatusUpdateEventArgs> OwnPresenceUserStatusUpdateEvent;
        #endregion

        /// <summary>
        /// The available status saved before a call or screensaver switch. It is cleared only when
        /// SwitchToPreviousStatus restores it with success.
        /// </summary>
        private Status _previousState = null;
        /// <summary>
        /// True while a call holds the status at busy; it decides whether the end of the
        /// screensaver goes to busy or back to the saved status.
        /// </summary>
        private bool _changeDueToCall = false;
        /// <summary>
        /// True while the screensaver or session lock is active; it decides whether the end of a
        /// call goes to be-right-back or back to the saved status.
        /// </summary>
        private bool _changeDueToScreenSaver = false;
        /// <summary>
        /// Selects busy (InCall) or be-right-back (ScreenSaver) in SwitchUserPresenceStatus.
        /// </summary>
        private enum PresenceChangeType { InCall, ScreenSaver };

        /// <summary>
        /// Non-null only while Lync sync is on and the Lync connection check passes; the timer
        /// callback recreates it and DisposeLyncInterface drops it.
        /// </summary>
        private Siemens.OptiClient.SharedServices._PresenceService.UserStatusLync _lyncClient = null;
        /// <summary>
        /// One-shot timer that the callback re-arms, so a Lync check never overlaps the next one.
        /// </summary>
        private System.Threading.Timer m_restartTimer;
        /// <summary>
        /// Due time in milliseconds for each Lync connection check.
        /// </summary>
        private long m_lLyncTimerDuration = 3000;
        private System.Threading.Timer m_LiveTimer;

        #region ### constructors

        /// <summary>
        /// Creates an instance. 
        /// </summary>
        /// <param name="provider">Provider object of the service.</param>
        public UserStatusService(Siemens.OptiClient.Plugins.Providers.Provider provider)
            : base(provider, false, "presence", "PridaLorUserStatus", l_sPridaLorUserStatusText)
        {
            try
            {
                // The initial value adds three state values together; Start lowers it to
                // NotStarted after licensing and to Ok after a full initialization.
                ServiceState = States.NotInitialized + (int)States.NotStarted + (int)States.ConfigurationError;

                // The provider must be a SharedServicesProvider, because the following lines and
                // most methods use members that only that type has.
                m_provider = provider as SharedServicesProvider;
                // Connected and Disconnected drive the whole life cycle: a connect starts the
                // start thread, and a disconnect runs Stopp.
                m_provider.Connected += new EventHandler(Provider_Connected);
                m_provider.Disconnected += new EventHandler(Provider_Disconnected);

                // Start runs on this thread at below-normal priority, so the license wait and the
                // connect backoff do not block the provider's event.
                m_StartDelegateThread = new StartDelegateThread(
                        "UserStatusServiceStartDelegateThread",
                        System.Threading.ThreadPriority.BelowNormal, 1500,
                        new MethodDelegate(Start));

                // Lync sync is off unless the registry value is exactly 1.
                if (Siemens.OptiClient.Runtime.Registry.ReadInt32
                        ("SharedServicesProvider.SyncLyncStatus", 0) == 1)
                {
                    // Also read in ScreenSaverSwitchedOn and Off, which do nothing while it is
                    // true, and in SetUserPresenceStates, which then leaves out the appear-offline
                    // status.
                    SyncLyncStatus = true;

                    // Initiate the Lync client to access the Lync Interface                  
                    _lyncClient = new _PresenceService.UserStatusLync(this);
                    // The first connection check runs after m_lLyncTimerDuration, which is 3000
                    // ms.
                    LyncConnectionStartTimer();
                    // False makes Start push the server status to Lync; true makes it pull the
                    // Lync status into the server instead.
                    SyncLyncStatusAfterResume = false;
                    // On shutdown the handler stops the timer and disposes the Lync client.
                    Siemens.OptiClient.Runtime.Application.ShutingDownStateChanged +=new EventHandler(Application_ShutingDownStateChanged);
                }
            }
            catch (Exception e)
            {
                // Any failure here is reported and the object stays in its initial state.
                Failure.DoException(e);
            }
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Adds to the list the status that maps the status with strings according to user status.
        /// </summary>
        /// <param name="eUserStatus">User Status of which a string id is derived from enum eUserStatus.</param>
        /// <param name="sText">Text the status is displayed with.</param>
        private Siemens.OptiClient.PresenceService.Status AddPresenceStatus(
            PresenceManagement31.UserStatus eUserStatus, string sText)
        {
            // The id is the lowercased enum name, for example osc_Available becomes
            // "osc_available"; DoOwnStatus looks statuses up by this same form.
            return base.AddStatus(true, eUserStatus.ToString().ToLowerInvariant(), sText);
        }

        /// <summary>
        /// Runs on the start thread. It loops until a license is granted, then initializes the
        /// server session, syncs Lync if enabled, and reads the own status, time zone and location
        /// before it sets the state to Ok.
        /// </summary>
        private void Start()
        {
            TWE("UserStatusService, Start", null);
            bool bLicensed = false;
            int iWaitLicense = 1;
            int iMinRetryTime = 3000;
            int iMaxRetryTime = 60000;
            Random Rnd = new Random();

            try
            {
                // The info item is added before licensing so that license problems are visible
                // while the loop waits.
                m_provider.AddInfoItem(this.m_infoitemUserStatusService);
                // if this plugin is licensed
                do
                {
                    // The license service is fetched again on each pass, so one that is registered
                    // later is picked up.
                    ILicenseService LicenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService))
                        as ILicenseService;
                    if (LicenseService != null)
                    {
                        Siemens.Platform.Licensing.License Licence = LicenseService.RequestLicense(
                            "Siemens.OptiClient.SharedServicesProvider.PresenceService");

                        // No license object at all is shown as a missing license module, and the
                        // loop keeps waiting.
                        if (Licence == null)
                        {
                            m_infoitemUserStatusService.ChangeTo(
                                Common.ComponentInfo.ComponentStates.NotFunctional, l_sErrorNoLicensePluginText,
                                l_sErrorNoLicensePluginSolution);
                            TW("UserStatusService, Start - License == null");
                        }
                        else
                        {
                            // Only Licensed and FeatureNotSupported end the loop; any other state
                            // marks the service not functional and retries.
                            switch (Licence.State)
                            {
                                case LicenseState.Licensed:
                                    TW("UserStatusService, Start - Licensed");
                                    bLicensed = true;
                                    break;
                                // Counts as licensed; the info item stays Ok but carries the
                                // no-license text.
                                case LicenseState.FeatureNotSupported:
                                    // plug-in can continue to work but no licensed/viewable Controls will be shown
                                    m_infoitemUserStatusService.ChangeTo(
                                        Common.ComponentInfo.ComponentStates.Ok, l_sErrorNoLicensePluginText,
                                        l_sErrorNoLicenseText);
                                    TWL("UserStatusService, Start", "FeatureNotSupported");
                                    bLicensed = true;
                                    break;
                                default:
                                    m_infoitemUserStatusService.ChangeTo(
                                        Common.ComponentInfo.ComponentStates.NotFunctional, l_sErrorNoLicensePluginText,
                                        l_sErrorNoLicenseText);
                                    TWL(
                                        "UserStatusService, Start", l_sErrorNoLicensePluginText + "(" +
                                                Licence.State.ToString() + ") - Waiting for the license state to change");
                                    break;
                            }
                        }

                        // Backoff grows with the pass count: pass 1 waits 0 to 3000 ms and pass 4
                        // waits 0 to 12000 ms, and a random factor of 0.5 on pass 4 gives 6000 ms.
                        // The cap of 60000 ms applies once the pass number times the random factor
                        // reaches 20. This wait also runs on the pass that grants the license.
                        int iDelayTime = (int)(iWaitLicense++ * iMinRetryTime * Rnd.NextDouble());
                        if (iDelayTime > iMaxRetryTime) iDelayTime = iMaxRetryTime;
                        TW("UserPresenceService, Start - delayTime for try to get the license again (ms) = " + iDelayTime.ToString());

                        // Sleeps in 100 ms steps and drops the remainder, so a delay of 2550 ms
                        // sleeps 25 times, which is 2500 ms.
                        int iTime = iDelayTime / 100;
                        for (int i = 0; i < iTime; i++)
                        { System.Threading.Thread.Sleep(100); }

                    }
                } while (bLicensed == false);
                // licensing part --- end ---

                ServiceState = States.NotStarted;

                // If initialization fails, the state stays NotStarted and no own status, time zone
                // or location is read.
                if (InitializeUserStatus() == true)
                {
                    if (SyncLyncStatus == true && _lyncClient != null)
                    {
                        // The direction depends on SyncLyncStatusAfterResume. The flag is reset
                        // after a pull so that a later start pushes again.
                        if (SyncLyncStatusAfterResume == false)
                        {
                            TW("SynchronizeLyncWithUCStatus - normal init");
                            SynchronizeLyncWithUCStatus();
                        }
                        else
                        {
                            TW("SynchronizeUCWithLyncStatus - Suspend init");
                            SynchronizeUCWithLyncStatus();
                            SyncLyncStatusAfterResume = false;
                        }
                    }
                    // Own status is read only after the status list exists, because DoOwnStatus
                    // can only pick a registered status.
                    DoOwnStatus();
                    DoOwnTimeZone();
                    DoOwnLocation();
                    // Ok is what SwitchUserPresenceStatus and SwitchToPreviousStatus require
                    // before they change the status.
                    ServiceState = States.Ok;
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // The runtime raises a ThreadAbortException again at the end of this block unless
                // the abort is reset, so the memory log and the final trace after the try are not
                // reached on an abort.
                TW("UserStatusService, Start: Thread Abort");
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
            // Runs after a completed start and after a handled general exception.
            SystemInfo3.LogMemoryUsage("UserStatusService started");
            TWL("UserStatusService, Start", null);
        }

        /// <summary>
        /// Called on provider disconnect. It marks the service unconnected, removes the info item,
        /// stops the start thread and clears the local list of subscriptions.
        /// </summary>
        private void Stopp()
        {
            TWE("Stopp", null);
            // Set first, so status consumers see the service as offline before any cleanup step.
            IsConnected = false;
            m_provider.RemoveInfoItem(m_infoitemUserStatusService);
            m_StartDelegateThread.Stop();

            // Marks the session as disconnected without disposing it; the next
            // InitializeUserStatus calls CleanUp on it before it replaces it.
            if (m_managementPresence != null) m_managementPresence.Connected = false;

            // Clearing the list makes the next SubscribeUserStatus create fresh event broker
            // subscriptions for every id.
            m_listSubscriptions.Clear();
            TWL("Stopp", null);
        }

        /// <summary>
        /// Acts only when the application is really shutting down and a Lync client exists.
        /// </summary>
        void Application_ShutingDownStateChanged(object sender, EventArgs e)
        {
            TW("Shutdown event");
            if(Siemens.OptiClient.Runtime.Application.ShutingDown == true && _lyncClient != null)
            {
                // The timer is stopped before the client is disposed, so its callback cannot
                // create a new client right after disposal.
                LyncConnectionStopTimer();
                DisposeLyncInterface();
            }
        }

        /// <summary>
        /// Each provider connect starts the start thread again, which repeats licensing and
        /// initialization from the beginning.
        /// </summary>
        private void Provider_Connected(object sender, EventArgs e)
        {
            try
            {
                TWE("Provider_Connected", null);
                m_StartDelegateThread.Start();
                TWL("Provider_Connected", null);
            }
            catch (System.Threading.ThreadAbortException)
            {

            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
            }
        }

        /// <summary>
        /// Copies the user's location from the server into the own contact's Location field. It
        /// runs only when the SetOwnLocation registry value is non-zero, and its default is off.
        /// </summary>
        private void DoOwnLocation()
        {
            // The default of 0 makes this feature opt-in, unlike the time zone, whose default is
            // 1.
            if (Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.SetOwnLocation", 0) == 0) return;

            if (m_managementPresence != null && m_managementPresence.Connected == true)
            {
                string sLocation = m_managementPresence.GetUserLocation(m_provider.Parameters.Connection.SymUserId).value;
                SetUserLocation(m_provider.Parameters.Connection.SymUserId, sLocation);
            }
        }

        /// <summary>
        /// Publishes the local time zone to the server and stores its current UTC offset on the own
        /// contact. The default is on; registry value 0 turns it off.
        /// </summary>
        private void DoOwnTimeZone()
        {
            if (m_managementPresence == null || m_managementPresence.Connected == false) return;

            // Checked after the connection test, so a disconnected session returns without
            // touching the registry.
            if (Siemens.OptiClient.Runtime.Registry.ReadInt32("SharedServicesProvider.SetOwnTimeZone", 1) == 0) return;

            string sTimeZone = UserTimeZone.CurrentTzTimeZone;

            if (String.IsNullOrEmpty(sTimeZone) == false)
            {
                // The server is told the local zone first; SetUserTimeZone then stores only the
                // offset text, for example "01:00:00", on the contact.
                OverrideUserTimeZone(sTimeZone);

                SetUserTimeZone(m_provider.Parameters.Connection.SymUserId, sTimeZone);
            }
        }

        /// <summary>
        /// Reads the signed-in user's status and free-form note from the server and applies both
        /// locally.
        /// </summary>
        private void DoOwnStatus()
        {
            if (m_managementPresence == null || m_managementPresence.Connected == false) return;
            PresenceStatus[] olPresenceStatus = null;
            olPresenceStatus = m_managementPresence.GetPresenceStatus(
                new string[] { m_provider.Parameters.Connection.SymUserId },
                m_provider.Parameters.Connection.SymUserId);
            // Only null is handled; the code then uses index 0, so the server is expected to
            // return one entry for the one requested id.
            if(olPresenceStatus == null) return;

            // The server's raw status value is turned into the enum before DoOwnStatus matches it
            // against the registered ids.
            PresenceManagement31.UserStatus eUserStatus =
                    PresenceManagement31.GetUserStatus(olPresenceStatus[0].userStatus);

            DoOwnStatus(eUserStatus);            

            string sFreeFormNote = "";

            // An empty or null note leaves OwnAdditionalText as the empty string.
            if (!String.IsNullOrEmpty(olPresenceStatus[0].freeFormNote))
            {
                sFreeFormNote = olPresenceStatus[0].freeFormNote;

                // Notes that use bare line feeds get platform newlines, so "a\nb" becomes "a\r\nb"
                // on Windows. A note that already holds any CRLF is left exactly as it is,
                // including any bare line feeds it also has.
                if (!sFreeFormNote.Contains("\r\n"))
                {
                    sFreeFormNote = sFreeFormNote.Replace("\n", Environment.NewLine);
                }
            }

            // Set directly, not through ChangeOwnAdditionalText, so nothing is written back to the
            // server.
            OwnAdditionalText = sFreeFormNote;
        }

        /// <summary>
        /// Sends a location for the signed-in user. It returns without an error if no session
        /// exists and does not check Connected.
        /// </summary>
        public void OverrideUserLocation(string sLocation)
        {
            TWE("OverrideUserLocation", "Location = '" + sLocation + "'");

            if (m_managementPresence == null)
            {
                TWL("OverrideUserLocation", "m_managementPresence == null");
                return;
            }

            m_managementPresence.OverrideUserLocation(m_provider.Parameters.Connection.SymUserId, sLocation);
            TWL("OverrideUserLocation", null);
        }

        /// <summary>
        /// Sends a time zone for the signed-in user. It returns without an error if no session
        /// exists; DoOwnTimeZone has already checked the connection.
        /// </summary>
        public void OverrideUserTimeZone(string sTimeZone)
        {
            TWE("OverrideUserTimeZone", "TimeZone = '" + sTimeZone + "'");

            if (m_managementPresence == null)
            {
                TWL("OverrideUserTimeZone", "m_managementPresence == null");
                return;
            }

            m_managementPresence.OverrideUserTimeZone(m_provider.Parameters.Connection.SymUserId, sTimeZone);

            TWL("OverrideUserTimeZone", null);
        }

        /// <summary>
        /// Sets the own status of the plugin to the status
        /// </summary>
        private void DoOwnStatus(PresenceManagement31.UserStatus eUserStatus)
        {
            // Builds the lowercased id, for example osc_Busy becomes "osc_busy", and applies the
            // first registered status with that id. If none matches, OwnStatus and the provider
            // keep their current value.
            string sUserStatus = eUserStatus.ToString().ToLowerInvariant();

            foreach (Status status in Statuses)
            {
                if (status.Id == sUserStatus)
                {
                    OwnStatus = status;

                    // The provider is told as well, so its own-presence display follows the
                    // service.
                    if (m_provider != null) m_provider.SetOwnPresenceStatus(status);

                    return;
                }
            }
        }

        /// <summary>
        /// Runs Stopp on every provider disconnect; a later connect runs Start again.
        /// </summary>
        private void Provider_Disconnected(object sender, EventArgs e)
        {
            TWE("Provider_Disconnected", null);
            Stopp();
            TWL("Provider_Disconnected", null);
        }

        /// <summary>
        /// Initializes the UserStatusService after the provider was connected successfully.
        /// </summary>
        /// <returns>true if initialization is successfully otherwise false.</returns>
        private bool InitializeUserStatus()
        {
            // Connects to the server with backoff and checks the deployment mode. Only for a
            // supported mode does it register statuses and subscribe to the own status, and only
            // then does it return true.
            TWE("InitializeUserStatus", "");
            bool bRet = false;
            try
            {
                ServiceResultArgs resultconnect;

                // Attempt counter for the backoff. It keeps counting across connect failures and
                // is used once more for the wait after a successful setup.
                int iWaitLogon = 1;
                int iMinRetryTime = 3000;
                int iMaxRetryTime = 60000;

                Random Rnd = new Random();

                do
                {
                    // Each attempt starts with a fresh session object; the previous one is cleaned
                    // up first.
                    if (m_managementPresence != null)
                    {
                        m_managementPresence.CleanUp();
                        m_managementPresence = null;
                    }
                    m_managementPresence = new PresenceManagement31();

                    resultconnect = m_managementPresence.Start(
                            m_provider.Parameters.Connection.Server,
                            m_provider.Parameters.Connection.Port,
                            m_provider.Parameters.Connection.Userid,
                            m_provider.Parameters.Connection.PasswordDecrypt,
                            m_provider.Parameters.Connection.UseHttps,
                            m_provider.Parameters.Connection.UseStandardProxy,
                            m_provider.Parameters.Connection.SingleSignOn);


                    if (resultconnect.Successful == false)
                    {
                        // Without KeepConnected a single failed connect ends initialization with
                        // false and no retry.
                        if (m_provider.KeepConnected == false)
                        {
                            break;
                        }

                        m_infoitemUserStatusService.ChangeTo(
                            Common.ComponentInfo.ComponentStates.ServerHasProblem, l_sDisconnectText, l_sDisconnectSolutionText);

                        // Same backoff rule as in Start: pass 1 waits 0 to 3000 ms and pass 3
                        // waits 0 to 9000 ms, with a cap of 60000 ms.
                        int iDelayTime = (int)(iWaitLogon++ * iMinRetryTime * Rnd.NextDouble());

                        if (iDelayTime > iMaxRetryTime) iDelayTime = iMaxRetryTime;


                        TW("delayTime for reconnect = " + iDelayTime.ToString());

                        // The session's wait call receives one tenth of the computed delay.
                        int iTime = iDelayTime / 10;

                        m_managementPresence.WaitingForReconnect(iTime);
                    }
                } while (resultconnect.Successful == false && m_provider.KeepConnected == true);

                // Both the session's Connected flag and the connect result must be true; a loop
                // that ended through the break skips the whole setup.
                if (m_managementPresence != null && m_managementPresence.Connected == true && resultconnect.Successful == true)
                {
                    GetDeploymentModeResultArgs resultDeploymentMode;

                    // A failed mode query repeats at once while KeepConnected is true. A
                    // successful query always ends the loop, whether the mode is supported or not.
                    do
                    {
                        //check if You talk to a supported deployment mode here... 
                        resultDeploymentMode = m_managementPresence.GetDeploymentMode();

                        if (resultDeploymentMode.Successful == false)
                        {
                            TWL("InitializeUserStatus", "GetdeploymentMode failed: " + resultDeploymentMode.ProblemText);
                            m_infoitemUserStatusService.ChangeTo(
                                Common.ComponentInfo.ComponentStates.NotFunctional, resultDeploymentMode.ProblemText, resultDeploymentMode.SolutionText);
                        }
                        else
                        {
                            m_eDeploymentMode = resultDeploymentMode.DeploymentMode;

                            // Sametime is rejected: the info item becomes NotFunctional and the
                            // method returns false.
                            if (resultDeploymentMode.DeploymentMode == PresenceManagement31.DeploymentMode.Sametime)
                            {
                                TWL("InitializeUserStatus", "unsupported Deployment Mode:" + resultDeploymentMode.DeploymentMode.ToString());
                                m_infoitemUserStatusService.ChangeTo(
                                    Common.ComponentInfo.ComponentStates.NotFunctional, "unsupported Deployment Mode:" + resultDeploymentMode.DeploymentMode.ToString(), "");
                            }
                            else
                            {
                                // The status list must exist before the own status is set or read.
                                SetUserPresenceStates(resultDeploymentMode.DeploymentMode);

                                // From here on, connection changes in the session update
                                // IsConnected and the info item.
                                m_managementPresence.ConnectedChanged +=
                                    new EventHandler(ManagementPresence_ConnectedChanged);


                                // Must be assigned before SubscribePresenceStatus, because
                                // SubscribeUserStatus does nothing while this handler is null.
                                m_eventhandlerUserStatusChanged
                                    = new EventHandler<Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs>(
                                            EventBrokerService_UserStatusChanged);

                                // Subscribing to the user's own id is what delivers the own-status
                                // events handled by EventBrokerService_UserStatusChanged.
                                SubscribePresenceStatus(m_provider.Parameters.Connection.SymUserId);

                                m_infoitemUserStatusService.ChangeTo(
                                    Common.ComponentInfo.ComponentStates.Ok, "");
                                IsConnected = true;

                                bRet = true;

                                // After setup, the thread still waits on the backoff once more
                                // before returning. With a first-try connect, iWaitLogon is 1 and
                                // the wait is 0 to 3000 ms.
                                int iDelayTime = (int)(iWaitLogon++ * iMinRetryTime * Rnd.NextDouble());

                                if (iDelayTime > iMaxRetryTime) iDelayTime = iMaxRetryTime;

                                TW("delayTime for reconnect = " + iDelayTime.ToString());

                                int iTime = iDelayTime / 10;

                                m_managementPresence.WaitingForReconnect(iTime);
                            }

                        }

                    } while (resultDeploymentMode.Successful == false && m_provider.KeepConnected == true);


                }
            }
            catch (System.Threading.ThreadAbortException abortexc)
            {
                // An abort is reported to the failure handler; bRet keeps the value it had when
                // the abort happened.
                Failure.DoDevelopmentRequest(abortexc);
            }
            catch (Exception e)
            {
                bRet = false;
                Failure.DoException(e);
            }
            TWL("InitializeUserStatus", null);
            return bRet;
        }

        /// <summary>
        /// eventhandler if the connection to the server changed
        /// </summary>
        /// <param name="sender">network instance</param>
        /// <param name="e">eventarguments</param>
        private void ManagementPresence_ConnectedChanged(object sender, EventArgs e)
        {
            // Mirrors the session's connection flag into IsConnected and the info item. It is
            // raised by the session for both loss and recovery.
            if (m_managementPresence.Connected == true)
            {
                IsConnected = true;
                m_infoitemUserStatusService.ChangeTo(
                    Common.ComponentInfo.ComponentStates.Ok);
            }
            else
            {
                IsConnected = false;
                m_infoitemUserStatusService.ChangeTo(
                    Common.ComponentInfo.ComponentStates.ServerHasProblem, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

        private void DoSubscriptions()
        {
            if (m_managementPresence == null) return;
            if (m_managementPresence.Connected == false) return;
        }


        /// <summary>
        /// Set UserStatus of the given user. Update Local status List
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void EventBrokerService_UserStatusChanged(object sender,
                Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs e)
        {
            // Only V2PresenceStatusUpdateEvent payloads are handled; any other payload is reported
            // and ignored.
            V2PresenceStatusUpdateEvent presenceStatus = e.EventDto as V2PresenceStatusUpdateEvent;


            if (presenceStatus == null)
            {
                Failure.DoDevelopmentRequest("EventBrokerService_UserStatusChanged - EventDTO not convertible");
                return;
            }

            // The user id is lowercased before it is compared, so it matches only when SymUserId
            // is also lowercase.
            string sPresentity = presenceStatus.userId.ToLowerInvariant();
            PresenceManagement31.UserStatus eUserStatus =
                PresenceManagement31.GetUserStatus(presenceStatus.userStatus);

            if (Trace.Active == true)
            {
                TWE("EventBrokerService_UserStatusChanged",
                    "Presentity = '" + sPresentity + "' - UserStatus = " + eUserStatus.ToString());
            }

            // Events for other users are only traced here; only the signed-in user's events change
            // local state.
            if (m_provider.Parameters.Connection.SymUserId == sPresentity)
            {
                DoOwnStatus(eUserStatus);

                // Raised after DoOwnStatus, so listeners already see the new OwnStatus.
                OnOwnPresenceUserStatusUpdateEvent(presenceStatus);

                // Each own-status event is pushed to Lync when sync is on, so a server change is
                // reflected in Lync.
                if (SyncLyncStatus == true && _lyncClient != null)
                {
                    SynchronizeLyncWithUCStatus();
                    TWE("EventBrokerService_UserStatusChanged", "SynchronizeLyncWithUCStatus");
                }
            }

            TWL("EventBrokerService_UserStatusChanged", null);
        }


        private void OnOwnPresenceUserStatusUpdateEvent(V2PresenceStatusUpdateEvent userStatusUpdateEvent)
        {
            if (OwnPresenceUserStatusUpdateEvent != null)
            {
                OwnPresenceUserStatusUpdateEvent(this,
                        new UserStatusUpdateEventArgs(userStatusUpdateEvent));
            }
        }

        /// <summary>
        /// Logs on again with the stored credentials after an authentication failure event and
        /// retries with backoff. It makes at most 10 attempts.
        /// </summary>
        private void EventBrokerService_AuthenticationFailedEvent(object sender, Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs e)
        {
            TWE("EventBrokerService_AuthenticationFailedEvent", "e =  '" + e.EventDto.ToString() + "'");

            int iWaitLogon = 1;
            int iMinRetryTime = 3000;
            int iMaxRetryTime = 60000;
            Random Rnd = new Random();

            var dto = e.EventDto as AuthenticationInvalidEvent;

            if (dto == null)
            {
                Failure.DoDevelopmentRequest("EventBrokerService_AuthenticationFailedEvent - EventDTO not convertible");
                TWL("EventBrokerService_AuthenticationFailedEvent", false);
                return;
            }

            // The credentials are copied from the provider again on every attempt, so a change
            // made between attempts is used.
            LogonParameters objCred = new LogonParameters();
            Boolean bcontinue = false;
            do
            {
                objCred.Password = m_provider.Parameters.Connection.Password;
                objCred.Port = m_provider.Parameters.Connection.Port;
                objCred.Server = m_provider.Parameters.Connection.Server;
                objCred.SingleSignOn = m_provider.Parameters.Connection.SingleSignOn;
                objCred.UseHttps = m_provider.Parameters.Connection.UseHttps;
                objCred.UserId = m_provider.Parameters.Connection.Userid;
                objCred.UseStandardProxy = m_provider.Parameters.Connection.UseStandardProxy;

                // A successful logon ends the loop at once.
                TestLogonResultArgs result = Siemens.Symphonia.Services.Service.NewLogon(objCred);

                if (result.Successful == true)
                {
                    bcontinue = false;
                }
                else
                {

                    // The backoff grows with each failure and has the same cap of 60000 ms; one
                    // tenth of the delay is passed to the session's wait.
                    int iDelayTime = (int)(iWaitLogon++ * iMinRetryTime * Rnd.NextDouble());
                    if (iDelayTime > iMaxRetryTime) iDelayTime = iMaxRetryTime;
                    TW("delayTime for presence eventing plugin is registered to the eventbroker service = " + iDelayTime.ToString());

                    int iTime = iDelayTime / 10;
                    m_managementPresence.WaitingForReconnect(iTime);

                    // iWaitLogon starts at 1 and goes up once per failure, so it passes 10 after
                    // the tenth failed logon and the loop stops.
                    if (iWaitLogon > 10)
                    {
                        TW("EventBrokerService_AuthenticationFailedEvent - after 10 attemps, abort the new login");
                        bcontinue = false;
                    }
                    else
                    {
                        bcontinue = true;
                    }
                }

            } while (bcontinue == true);
            TWL("EventBrokerService_AuthenticationFailedEvent", true);
        }


        /// <summary>
        /// The base class calls this to watch a user; the work is done by SubscribeUserStatus.
        /// </summary>
        protected override bool SubscribePresenceStatus(string sId)
        {
            return SubscribeUserStatus(sId);
        }

        private bool SubscribeUserStatus(string sId)
        {
            TWE("SubscribeUserStatus", "Id = '" + sId + "'");
            bool bRet = false;

            try
            {
                // All four conditions must hold; an empty id, a missing handler or a disconnected
                // session returns false without calling the server.
                if ((m_managementPresence != null)
                        && (m_eventhandlerUserStatusChanged != null)
                        && (sId != "")
                        && m_managementPresence.Connected == true)
                {
                    ServiceResultArgs result = m_managementPresence.Subscribe(sId, m_provider.Parameters.Connection.SymUserId);

                    if (result.Successful == true)
                    {
                        // The server subscription is made every time, but the event broker
                        // subscription only once per id. That is why true is returned only for an
                        // id that was not subscribed before.
                        if (!m_listSubscriptions.Contains(sId))
                        {
                            SubscribeInEventBroker(sId,
                                    "V2PresenceStatusUpdateEvent");

                            m_listSubscriptions.Add(sId);
                            bRet = true;
                        }

                        // request initial status from server
                        RequestUserStatusFromServer(sId);
                    }
                    else
                    {
                        // Only a SymphoniaException whose error type is SubscriptionLimitReached
                        // is shown on the info item; other failures are reported as development
                        // requests.
                        var dto = result.Exception as Siemens.Symphonia.Services.Exceptions.SymphoniaException;

                        if (dto == null)
                        {
                            Failure.DoDevelopmentRequest("Subscribing the user status of " + sId +
                                    " was not successful", result.ProblemText);
                        }
                        else if (dto.ErrorType ==
                                Siemens.Symphonia.Services.Exceptions.SymphoniaException.ErrorTypes.SubscriptionLimitReached)
                        {
                            // The limit sets the info item to ServerHasProblem, while the rest of
                            // the service stays usable.
                            m_infoitemUserStatusService.ChangeTo(
                                    Common.ComponentInfo.ComponentStates.ServerHasProblem, l_sErrorSubscriptionLimitReachedText);
                        }
                        else
                        {
                            Failure.DoDevelopmentRequest("Subscribing the user status of " + sId +
                                    " was not successful", result.ProblemText);
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                TW("SubscribeUserStatus ThreadAbortException");
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
            TWL("SubscribeUserStatus", bRet);
            return bRet;
        }

        /// <summary>
        /// The base class calls this to stop watching a user; the work is done by
        /// UnsubscribeUserStatus.
        /// </summary>
        protected override bool UnsubscribePresenceStatus(string sId)
        {
            return UnsubscribeUserStatus(sId);
        }

        /// <summary>
        /// Removes the event broker subscription, the server subscription and the stored time zone
        /// for a watched user. It returns false for the signed-in user, whose subscription must
        /// remain.
        /// </summary>
        private bool UnsubscribeUserStatus(string sId)
        {
            TWE("UnsubscribeUserStatus", "Id = '" + sId + "'");

            bool bRet = false;

            // The id is lowercased for the comparison, so the own id is matched in any casing as
            // long as SymUserId is lowercase.
            if (sId.ToLowerInvariant() != m_provider.Parameters.Connection.SymUserId)
            {
                UnSubscribeInEventBroker(sId, "V2PresenceStatusUpdateEvent");

                // Unlike the subscribe path, this call does not check m_managementPresence for
                // null or Connected first.
                m_managementPresence.Unsubscribe(sId, m_provider.Parameters.Connection.SymUserId);
                RemoveUserTimeZone(sId);

                bRet = true;
            }
            else
            {
                bRet = false;
            }

            TWL("UnsubscribeUserStatus", bRet);
            return bRet;
        }

        /// <summary>
        /// Adds the given user to the local contact list through the contact directory service. It
        /// returns false when that service is not available.
        /// </summary>
        protected override bool ReciprocateSubscription(string sId)
        {
            TWE("ReciprocateSubscription", "Id = '" + sId + "'");
            if(m_provider.ContactDirectoryService != null)
            {
                m_provider.ContactDirectoryService.AddNewContactToLocalContactListBySymUserId(sId);

                TWL("ReciprocateSubscription", true);
                return true;
            }
            else
            {
                TWL("ReciprocateSubscription", "No connection with the ContactService.");
                return false;            
            }
        }

        /// <summary>
        /// Requests the user's status from the server again; the server call also refreshes that
        /// contact's time zone field.
        /// </summary>
        protected void UpdatePresenceStatus3(string sId)
        {
            RequestUserStatusFromServer(sId);
        }



        #endregion

        #region internal properties
        /// <summary>
        /// The mode found in the last successful InitializeUserStatus.
        /// </summary>
        internal PresenceManagement31.DeploymentMode DeploymentMode
        {
            get { return m_eDeploymentMode; }
        }
        #endregion

        #region ### IPresenceStatus Members

        /// <summary>
        /// With Lync sync off, marks the screensaver as active and moves an available user to
        /// be-right-back. With sync on it does nothing.
        /// </summary>
        public override void ScreenSaverSwitchedOn()
        {
            if (!SyncLyncStatus)
            {
                _changeDueToScreenSaver = true;
                SwitchUserPresenceStatus(PresenceChangeType.ScreenSaver);
                return; // done for screensaver
            }
        }

        /// <summary>
        /// With Lync sync off, clears the screensaver flag. A saved previous status and a current
        /// id containing "_berightback" are both needed before anything is restored.
        /// </summary>
        public override void ScreenSaverSwitchedOff()
        {
            if (!SyncLyncStatus)
            {
                _changeDueToScreenSaver = false;
                // The "_berightback" test matches the osc_ ids in the form built by this class.
                if (_previousState != null && OwnStatus.Id != null && OwnStatus.Id.ToLowerInvariant().Contains("_berightback"))
                {
                   // if ScreenSaver activated because of Call, switch back to busy, otherwise switch to previous status
                    if (_changeDueToCall)
                    {
                        // A call that started during the screensaver still runs, so the status
                        // becomes busy, not the saved status.
                        TW("ScreenSaverSwitchedOff: BUSY");
                        if (m_eDeploymentMode == PresenceManagement31.DeploymentMode.OCS2007R2)
                        {
                            ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                               PresenceManagement31.UserStatus.ocsBusy.ToString().ToLowerInvariant(),
                               l_sOCS_UserPresenceStatusBusy));
                        }
                        else
                        {
                            ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                               PresenceManagement31.UserStatus.osc_Busy.ToString().ToLowerInvariant(),
                               l_sOCS_UserPresenceStatusBusy));
                        }
                    }
                    else
                    {
                        TW("ScreenSaverSwitchedOff: SwitchToPreviousStatus");
                            SwitchToPreviousStatus();
                    }
                }
            }
        }

        /// <summary>
        /// Marks a call as active and moves an available user to busy, saving the available status.
        /// </summary>
        public void SwitchToBusyStatus()
        {
            _changeDueToCall = true;
            SwitchUserPresenceStatus(PresenceChangeType.InCall);
        }

        /// <summary>
        /// Ends the call state. A saved previous status and a current id containing "_busy" are
        /// both needed before anything is restored.
        /// </summary>
        public void SwitchBackFromBusyStatus()
        {
            _changeDueToCall = false;

            // Trace: available, call starts (saved = available, busy), screensaver on (no change
            // because the status is not available), call ends (screensaver still on, so
            // be-right-back), screensaver off (call flag false, so back to available).
            if (_previousState != null && OwnStatus.Id != null && OwnStatus.Id.ToLowerInvariant().Contains("_busy"))
               {
                    // While the screensaver is still on, the status goes to be-right-back instead
                    // of the saved status.
                    if (_changeDueToScreenSaver)
                    {
                        if (m_eDeploymentMode == PresenceManagement31.DeploymentMode.OCS2007R2)
                        {
                            ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                               PresenceManagement31.UserStatus.ocsBeRightBack.ToString().ToLowerInvariant(),
                               l_sOCS_UserPresenceStatusBeRightBack));
                        }
                        else
                        {
                            ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                               PresenceManagement31.UserStatus.osc_BeRightBack.ToString().ToLowerInvariant(),
                               l_sOCS_UserPresenceStatusBeRightBack));
                        }
                    }
                    else
                    {
                        SwitchToPreviousStatus();
                    }                
            }
        }

        /// <summary>
        /// Changes the own status to busy or be-right-back, but only when the service state is Ok
        /// and the current id contains "_available"; otherwise it traces and returns.
        /// </summary>
        private void SwitchUserPresenceStatus(PresenceChangeType presenceChangeType)
        {
            // Locks on the provider, as SwitchToPreviousStatus does, so a switch and a restore
            // never run at the same time.
            lock (m_provider)
            {
                // In any state other than Ok the request is dropped without a trace.
                if (State == Plugin.States.Ok)
                {
                    if (OwnStatus.Id != null && OwnStatus.Id.ToLowerInvariant().Contains("_available"))
                    {
                        // The status is saved before it is changed, so SwitchToPreviousStatus can
                        // restore it even if the change fails.
                        _previousState = OwnStatus;

                        // The deployment mode selects the id family of the new status: ocs names
                        // such as "ocsbusy", or osc_ names such as "osc_busy".
                        if (m_eDeploymentMode == PresenceManagement31.DeploymentMode.OCS2007R2)
                        {
                            if (presenceChangeType == PresenceChangeType.InCall)
                            {
                                ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                                    PresenceManagement31.UserStatus.ocsBusy.ToString().ToLowerInvariant(),
                                    l_sOCS_UserPresenceStatusBusy));
                            }
                            else
                            {
                                ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                                    PresenceManagement31.UserStatus.ocsBeRightBack.ToString().ToLowerInvariant(),
                                    l_sOCS_UserPresenceStatusBeRightBack));   
                            }
                        }
                        else
                        {
                            if (presenceChangeType == PresenceChangeType.InCall)
                            {
                                ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                                    PresenceManagement31.UserStatus.osc_Busy.ToString().ToLowerInvariant(),
                                    l_sOCS_UserPresenceStatusBusy));
                            }
                            else
                            {
                                ChangeOwnStatus(new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                                    PresenceManagement31.UserStatus.osc_BeRightBack.ToString().ToLowerInvariant(),
                                    l_sOCS_UserPresenceStatusBeRightBack));
                            }
                        }
                    }
                    else
                    {
                        TWL("Could not update the User Presence status because the own status is not Available", null);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the saved status. If the service is not Ok yet, it waits for the state change
        /// and tries again then.
        /// </summary>
        private void SwitchToPreviousStatus()
        {
            lock (m_provider)
            {
                // The StateChanged handler removes itself and calls this method again once the
                // state is Ok.
                if (State != Plugin.States.Ok)
                {
                    StateChanged += new EventHandler(UserStatusService_StateChanged);
                    return;
                }

                if (_previousState != null)
                {
                    TW("SwitchToPreviousStatus change to:" + _previousState.Text);
                    // Flags and the saved status are cleared only on success, so a failed restore
                    // can be tried again later.
                    if (ChangeOwnStatus(_previousState).Successful == true)
                    {
                        _changeDueToCall = false;
                        _changeDueToScreenSaver = false;
                        _previousState = null;
                    }
                }
                else
                {
                    TWL("Couldn't update the status because no previous state was found", null);
                }
            }
        }
        #endregion

        #region screensaver event handlers
        /// <summary>
        /// A locked session is handled like the screensaver starting.
        /// </summary>
        public override void WindowsSessionLocked()
        {
            ScreenSaverSwitchedOn();
        }
        /// <summary>
        /// An unlocked session is handled like the screensaver ending.
        /// </summary>
        public override void WindowsSessionUnlocked()
        {
            ScreenSaverSwitchedOff();
        }
        #endregion

        /// <summary>
        /// One-shot handler added by SwitchToPreviousStatus while the service is not Ok.
        /// </summary>
        void UserStatusService_StateChanged(object sender, EventArgs e)
        {
            if (State == Plugin.States.Ok)
            {
                // A new delegate built from the same instance and method compares equal, so this
                // removes the registered handler.
                StateChanged -= new EventHandler(UserStatusService_StateChanged);
                SwitchToPreviousStatus();
            }
        }

        /// <summary>
        /// Maps the status id to the server enum, sends it for the signed-in user, and updates
        /// OwnStatus only when the server accepts it.
        /// </summary>
        public override ResultArgs ChangeOwnStatus(Status status)
        {
            TWE("ChangeOwnStatus", "Status = '" + status.Id + "'");

            // This default result is returned when there is no connected session.
            ResultArgs ra = new ResultArgs("The server is not connected.");

            if (m_managementPresence != null && m_managementPresence.Connected == true)
            {
                // GetStatusByString reads the current deployment mode, so an id from the other
                // family maps to an unknown status.
                PresenceManagement31.UserStatus eUserStatus = GetStatusByString(status.Id);

                ra = SetPresenceUserStatus(m_provider.Parameters.Connection.SymUserId, eUserStatus);

                if (ra.Successful == true)
                {
                    OwnStatus = status;
                }
            }

            TWL("ChangeOwnStatus", ra);
            return ra;
        }

        /// <summary>
        /// Sends the free-form note to the server and updates OwnAdditionalText only when the
        /// server accepts it.
        /// </summary>
        public override ResultArgs ChangeOwnAdditionalText(string sAdditionalText)
        {
            TWE("ChangeOwnAdditionalText", "AdditionalText = '" + sAdditionalText + "'");

            ResultArgs ra = new ResultArgs("The server is not connected.");

            if (m_managementPresence != null && m_managementPresence.Connected == true)
            {
                ra = SetOwnAdditionalText(m_provider.Parameters.Connection.SymUserId, sAdditionalText);

                if (ra.Successful == true)
                {
                    OwnAdditionalText = sAdditionalText;
                }
            }

            TWL("ChangeOwnAdditionalText", ra);
            return ra;
        }

        /// <summary>
        /// Return all Present data of a user
        /// </summary>
        /// <param name="presentity"></param>
        /// <returns></returns>
        private PresenceStatus GetPresenceStatus(string presentity, string watcher)
        {
            // Fetches one user's presence and, as a side effect, refreshes that user's time zone
            // field and the own location field. It returns null on no session, on an error or on
            // an empty result.
            PresenceStatus[] presenceStatus = null;

            try
            {
                if (m_managementPresence != null && m_managementPresence.Connected == true)
                {
                    presenceStatus = m_managementPresence.GetPresenceStatus(new string[] { presentity }, watcher);
                    // The time zone is read from the server for every lookup and stored as a UTC
                    // offset on the matching contact.
                    string sTimeZone = m_managementPresence.GetUserTimeZone(presentity).value;

                    SetUserTimeZone(presentity, sTimeZone);

                    // Each lookup also refreshes the signed-in user's location, subject to the
                    // SetOwnLocation registry switch.
                    DoOwnLocation();
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                TW("ThreadAbortException");
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }

            // Exceptions are caught above, so a failed call ends here with a null array and
            // returns null.
            if (presenceStatus == null || presenceStatus.Length == 0) return null;

            return presenceStatus[0];
        }

        /// <summary>
        /// Sets the User Status of a user on server
        /// </summary>
        /// <param name="sPresentity">user id</param>
        /// <param name="eUserStatus">User Status</param>
        /// <returns></returns>
        private ResultArgs SetPresenceUserStatus(string sPresentity,
                Siemens.Symphonia.Services.PresenceService.PresenceManagement31.UserStatus eUserStatus)
        {
            // Wraps the server call. An exception becomes a failed ResultArgs that carries it, so
            // callers always get a result object.
            TWE("SetPresenceUserStatus", "Presentity = '" + sPresentity + "' - UserStatus = '" + eUserStatus.ToString() + "'");

            ResultArgs result = new ResultArgs("The server is not connected.");

            try
            {
                if (m_managementPresence != null && m_managementPresence.Connected == true)
                {
                    result = m_managementPresence.SetUserPresenceStatus(sPresentity, eUserStatus);
                }
            }
            catch (Exception e)
            {
                // The exception is also passed to the failure handler, in addition to being
                // returned.
                result = new ResultArgs(e);
                Failure.DoException(e);
            }

            return result;
        }

        /// <summary>
        /// Sets the additional text of the user on the server
        /// </summary>
        /// <param name="sPresentity"></param>
        /// <param name="sAdditionalText"></param>
        /// <returns></returns>
        private ResultArgs SetOwnAdditionalText(string sPresentity, string sAdditionalText)
        {
            // Wraps the note update. On an exception the "not connected" result is returned after
            // the failure is reported.
            ResultArgs result = new ResultArgs("The server is not connected");

            try
            {
                if (m_managementPresence != null && m_managementPresence.Connected == true)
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
        /// returns the Symphonia UserStatus enum depending on the connected deployment
        /// </summary>
        /// <param name="sUserStatus">user status as string</param>
        public PresenceManagement31.UserStatus GetStatusByString(string sUserStatus)
        {
            // Each deployment mode accepts its own id family; ids from the other family fall into
            // the default branch and map to the mode's unknown value.
            switch (m_eDeploymentMode)
            {

                case PresenceManagement31.DeploymentMode.Emailit:
                case PresenceManagement31.DeploymentMode.OSC_V2:
                    {
                        // Lowercased first, so "OSC_Busy" and "osc_busy" both map to osc_Busy.
                        switch (sUserStatus.ToLowerInvariant())
                        {
                            case "osc_donotdisturb":
                                return PresenceManagement31.UserStatus.osc_DoNotDisturb;
                            case "osc_berightback":
                                return PresenceManagement31.UserStatus.osc_BeRightBack;
                            case "osc_away":
                                return PresenceManagement31.UserStatus.osc_Away;
                            case "osc_unavailable":
                                return PresenceManagement31.UserStatus.osc_Unavailable;
                            case "osc_busy":
                                return PresenceManagement31.UserStatus.osc_Busy;
                            case "osc_inmeeting":
                                return PresenceManagement31.UserStatus.osc_InMeeting;
                            case "osc_available":
                                return PresenceManagement31.UserStatus.osc_Available;
                            default:
                                Failure.DoDevelopmentRequest(
                                        "Unknown UserStatus = " + sUserStatus);
                                return PresenceManagement31.UserStatus.osc_Unknown;
                        }
                    }

                case PresenceManagement31.DeploymentMode.Sametime:
                    {
                        Failure.DoDevelopmentRequest("Unknown UserStatus = " + sUserStatus);
                        return PresenceManagement31.UserStatus.osc_Unknown;
                    }
                    
                case PresenceManagement31.DeploymentMode.OCS2007R2:
                    {
                        // Both spellings are accepted: "ocsbusy" is the id this class registers
                        // for OCS2007R2, and "ocs_busy" is the form GetStringById returns.
                        switch (sUserStatus.ToLowerInvariant())
                        {
                            case "ocs_donotdisturb":
                            case "ocsdonotdisturb":
                                return PresenceManagement31.UserStatus.ocsDoNotDisturb;
                            case "ocs_berightback":
                            case "ocsberightback":
                                return PresenceManagement31.UserStatus.ocsBeRightBack;
                            case "ocs_appearoffline":
                            case "ocsappearoffline":
                                return PresenceManagement31.UserStatus.ocsAppearOffline;
                            case "ocs_busy":
                            case "ocsbusy":
                                return PresenceManagement31.UserStatus.ocsBusy;
                            case "ocs_away":
                            case "ocsaway":
                                return PresenceManagement31.UserStatus.ocsAway;
                            case "ocs_available":
                            case "ocsavailable":
                                return PresenceManagement31.UserStatus.ocsAvailable;
                            default:
                                Failure.DoDevelopmentRequest(
                                        "Unknown UserStatus = " + sUserStatus);
                                return PresenceManagement31.UserStatus.ocsUnknown;
                        }
                    }

                // Any other mode, and any unknown id, is reported as a development request and
                // yields osc_Unknown.
                default:
                    Failure.DoDevelopmentRequest("Unknown UserStatus = " + sUserStatus);
                    return PresenceManagement31.UserStatus.osc_Unknown;
            }
        }

        /// <summary>
        /// Reverse of GetStatusByString. It turns a numeric status back into an id string for the
        /// current mode and returns the empty string for unknown values or modes.
        /// </summary>
        public string GetStringById(int userStatus)
        {
            TWE("GetStringById", "userStatus = " + userStatus.ToString() + " - deploymentMode = " + m_eDeploymentMode.ToString());

            switch (m_eDeploymentMode)
            {
                case PresenceManagement31.DeploymentMode.Emailit:
                case PresenceManagement31.DeploymentMode.OSC_V2:
                    {
                        // The integer is cast straight to the enum, so it must use the enum's
                        // numbering.
                        var status = (PresenceManagement31.UserStatus)userStatus;

                        switch (status)
                        {
                            case PresenceManagement31.UserStatus.osc_DoNotDisturb:
                                return "osc_donotdisturb";
                            case PresenceManagement31.UserStatus.osc_BeRightBack:
                                return "osc_berightback";
                            case PresenceManagement31.UserStatus.osc_Away:
                                return "osc_away";
                            case PresenceManagement31.UserStatus.osc_Unavailable:
                                return "osc_unavailable";
                            case PresenceManagement31.UserStatus.osc_Busy:
                                return "osc_busy";
                            case PresenceManagement31.UserStatus.osc_InMeeting:
                                return "osc_inmeeting";
                            case PresenceManagement31.UserStatus.osc_Available:
                                return "osc_available";
                            default:
                                Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus.ToString());
                                return "";
                        }
                    }

                case PresenceManagement31.DeploymentMode.Sametime:
                    {
                        Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus.ToString());
                        return "";
                    }

                case PresenceManagement31.DeploymentMode.OCS2007R2:
                    {
                        switch ((PresenceManagement31.UserStatus)userStatus)
                        {
                            case PresenceManagement31.UserStatus.ocsDoNotDisturb:
                                // OCS2007R2 answers use the underscore form, for example
                                // "ocs_busy", which GetStatusByString maps back to the same enum
                                // value.
                                return "ocs_donotdisturb";
                            case PresenceManagement31.UserStatus.ocsBeRightBack:
                                return "ocs_berightback";
                            case PresenceManagement31.UserStatus.ocsAppearOffline:
                                return "ocs_appearoffline";
                            case PresenceManagement31.UserStatus.ocsBusy:
                                return "ocs_busy";
                            case PresenceManagement31.UserStatus.ocsAway:
                                return "ocs_away";
                            case PresenceManagement31.UserStatus.ocsAvailable:
                                return "ocs_available";
                            default:
                                Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus.ToString());
                                return "";
                        }
                    }

                default:
                    Failure.DoDevelopmentRequest("Unknown UserStatus id = " + userStatus.ToString());
                    return "";
            }
        }

        /// <summary>
        /// Custom controls to show the user status.
        /// </summary>
        /// <param name="iContactId">Id of the contact to create the controls for</param>
        /// <returns></returns>
        [Obsolete("Please use CreateCommAddrsControls(Base.Contacts.Contact contact)")]
        public override IEnumerable<Siemens.OptiClient.Base.CommAddrsControl> CreateCommAddrsControls(int iContactId)
        {
            // Returns an empty sequence, so no status controls are added for a contact.
            yield break;
        }

        /// <summary>
        /// Custom controls to show the user status.
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public override IEnumerable<Siemens.OptiClient.Base.CommAddrsControl> CreateCommAddrsControls(Siemens.OptiClient.Base.Contacts.Contact contact)
        {
            // Returns an empty sequence, so no status controls are added for a contact.
            yield break;
        }


        #region EventBroker functions

        /// <summary>
        /// Subscribes to an event into the EventBrokerService and returns the new subscription in the EventBroker.
        /// </summary>
        /// <param name="sNewFilter">Filter for EventBroker</param>
        /// <returns>No sense but preserve the return type</returns>
        private string SubscribeInEventBroker(string sNewFilter, string sEventClass)
        {
            // The filter is the user id and the class is the event name; every subscription routes
            // to m_eventhandlerUserStatusChanged. Callers ignore the returned string.
            string sRet = "";
            sRet = m_provider.EventBrokerService.Subscribe(sEventClass, sNewFilter,
                    m_eventhandlerUserStatusChanged);
            return sRet;
        }

        /// <summary>
        /// Un-subscribes a filter from the EventBrokerService.
        /// </summary>
        /// <param name="sFilter">Filter string</param>
        /// <returns>If the new subscription in the EventBroker was succesful</returns>
        private bool UnSubscribeInEventBroker(string sFilter, string sEventClass)
        {
            // Removes the id from the local list and then the event broker subscription; it
            // returns true unless the event broker throws.
            bool bRet = false;
            try
            {
                if (m_listSubscriptions.Contains(sFilter))
                {
                    m_listSubscriptions.Remove(sFilter);
                }

                // The last argument is true only when no subscribed ids remain after this removal,
                // and false otherwise.
                if (m_listSubscriptions.Count == 0)
                {
                    m_provider.EventBrokerService.UnSubscribe(sFilter,
                            sEventClass, m_eventhandlerUserStatusChanged, true);
                }
                else
                {
                    m_provider.EventBrokerService.UnSubscribe(sFilter,
                            sEventClass, m_eventhandlerUserStatusChanged, false);
                }

                bRet = true;
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
            return bRet;
        }


        /// <summary>
        /// Fetches the user's status through GetPresenceStatus, which also updates that contact's
        /// time zone field and the own location.
        /// </summary>
        private void RequestUserStatusFromServer(string sId)
        {
            try
            {
                PresenceStatus oPresenceStatus = null;    // get current user status

                oPresenceStatus = GetPresenceStatus(sId, m_provider.Parameters.Connection.SymUserId);

                if (oPresenceStatus != null)
                {
                    PresenceManagement31.UserStatus eUserStatus =
                            PresenceManagement31.GetUserStatus(oPresenceStatus.userStatus);

                    Status status = GetStatus(eUserStatus.ToString().ToLowerInvariant());
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
        }

        /// <summary>
        /// Writes the location into the Location field of the one contact whose SymUserId matches.
        /// </summary>
        private void SetUserLocation(string sId, string sLocation)
        {
            TWE("SetUserLocation", "Id = '" + sId + "' - Location = '" + sLocation + "'");

            Siemens.OptiClient.Base.Contacts.Contact[] arContacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);

            // Only an exact single match is changed; no match or several matches are only traced.
            switch (arContacts.Length)
            {
                case 0:
                    TWL("SetUserLocation", "None contact was found");
                    break;
                case 1:
                    arContacts[0].CustomFields.Set("Location", sLocation);
                    TWL("SetUserLocation", sLocation);
                    break;
                default:
                    TWL("SetUserLocation", "Multiple (" + arContacts.Length.ToString() + ") contacts were found");
                    break;
            }
        }

        /// <summary>
        /// Stores the user's current UTC offset, not the zone name, in the TimeZone field of the
        /// one matching contact.
        /// </summary>
        private void SetUserTimeZone(string sId, string sTimeZone)
        {
            TWE("SetUserTimeZone", "Id = '" + sId + "' - TimeZone = '" + sTimeZone + "'");

            Siemens.OptiClient.Base.Contacts.Contact[] arContacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);

            switch (arContacts.Length)
            {
                case 0:
                    TWL("SetTimeZoneCustomField", "None contact was found");
                    break;
                case 1:
                    // An unknown zone yields the empty string, which is stored as it is.
                    arContacts[0].CustomFields.Set("TimeZone", GetDeltaTimeZone(sTimeZone));
                    TWL("SetTimeZoneCustomField", "TimeZone was set");
                    break;
                default:
                    TWL("SetTimeZoneCustomField", "Multiple (" + arContacts.Length.ToString() + ") contacts were found");
                    break;
            }
        }

        /// <summary>
        /// Removes the TimeZone field from the one matching contact; zero or several matches are
        /// only traced.
        /// </summary>
        private void RemoveUserTimeZone(string sId)
        {
            TWE("RemoveUserTimeZone", "Id = '" + sId + "'");

            Siemens.OptiClient.Base.Contacts.Contact[] arContacts = ContactManager.Contacts.GetItemByCustomFields("SymUserId", sId);

            switch (arContacts.Length)
            {
                case 0:
                    TWL("RemoveUserTimeZone", "None contact was found");
                    break;
                case 1:
                    if (arContacts[0].CustomFields.ContainsKey("TimeZone"))
                    {
                        arContacts[0].CustomFields.Remove("TimeZone");
                    }
                    TWL("RemoveUserTimeZone", "TimeZone was removed");
                    break;
                default:
                    TWL("RemoveUserTimeZone", "Multiple (" + arContacts.Length.ToString() + ") contacts were found");
                    break;
            }
        }

        /// <summary>
        /// Turns a time zone name into its UTC offset text at the current local time, for example
        /// "01:00:00" or "-05:00:00". It returns the empty string if the zone is unknown or the
        /// lookup throws.
        /// </summary>
        private string GetDeltaTimeZone(string sTimeZone)
        {
            TWE("GetDeltaTimeZone", "TimeZone = '" + sTimeZone + "'");

            try
            {
                // Uses the TzTimeZone database; a name it does not know gives null and ends in the
                // empty-string return.
                PublicDomain.TzTimeZone tzTimeZone = PublicDomain.TzTimeZone.GetTimeZone(sTimeZone);

                if (tzTimeZone != null)
                {
                    // The offset is taken for the current moment, so it includes any daylight
                    // saving offset in force now and is not recomputed later.
                    TimeSpan tsTimeSpan = tzTimeZone.GetUtcOffset(PublicDomain.TzTimeZone.CurrentTimeZone.Now.DateTimeLocal);
                    TWL("GetTimeZoneDelta", tsTimeSpan);

                    // TimeSpan.ToString gives the [-]hh:mm:ss form.
                    return tsTimeSpan.ToString();
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e, "GetDeltaTimeZone");
            }

            TWL("GetDeltaTimeZone", "");
            return "";
        }

        /// <summary>
        /// Registers the status list for the deployment mode and then sets the initial own status
        /// to the unavailable or appear-offline entry. Sametime and unknown modes register nothing.
        /// </summary>
        private void SetUserPresenceStates(PresenceManagement31.DeploymentMode DeploymentMode)
        {
            TWE("SetUserPresenceStates", "DeploymentMode = " + DeploymentMode.ToString());
            switch (DeploymentMode)
            {
                case PresenceManagement31.DeploymentMode.Emailit:
                case PresenceManagement31.DeploymentMode.OSC_V2:
                    {
                        //change the status strings

                        base.AddStatus(true,
                                PresenceManagement31.UserStatus.osc_Available.ToString().ToLowerInvariant(),
                                l_sUserPresenceStatusAvailable);


                        base.AddStatus(true,PresenceManagement31.UserStatus.osc_DoNotDisturb.ToString().ToLowerInvariant(),
                                l_sUserPresenceStatusDoNotDisturb);


                        base.AddStatus(true,
                                PresenceManagement31.UserStatus.osc_BeRightBack.ToString().ToLowerInvariant(),
                                l_sUserPresenceStatusBeRightBack);

                        // This is the only osc_ status registered with false as the first
                        // argument, and it is kept in m_statusUnavailable.
                        m_statusUnavailable =
                                base.AddStatus(false,
                                        PresenceManagement31.UserStatus.osc_Unavailable.ToString().ToLowerInvariant(),
                                        l_sUserPresenceStatusUnavailable);

                        base.AddStatus(true, PresenceManagement31.UserStatus.osc_Busy.ToString().ToLowerInvariant(), l_sUserPresenceStatusBusy);


                        base.AddStatus(true, PresenceManagement31.UserStatus.osc_InMeeting.ToString().ToLowerInvariant(), l_sUserPresenceStatusInMeeting);

                        // Sets the own status to "osc_unavailable" until DoOwnStatus reads the
                        // real status in Start.
                        DoOwnStatus(PresenceManagement31.UserStatus.osc_Unavailable);

                        break;
                    }

                case PresenceManagement31.DeploymentMode.Sametime:
                    {
                        Failure.DoDevelopmentRequest("DeploymentMode 'Sametime' is not supported!");
                        break;
                    }

                case PresenceManagement31.DeploymentMode.OCS2007R2:
                    {
                        //change the status strings

                        base.AddStatus(true,
                                PresenceManagement31.UserStatus.ocsAvailable.ToString().ToLowerInvariant(),
                                l_sOCS_UserPresenceStatusAvailable);

                        base.AddStatus(true,
                                PresenceManagement31.UserStatus.ocsDoNotDisturb.ToString().ToLowerInvariant(),
                                l_sOCS_UserPresenceStatusDoNotDisturb);

                        base.AddStatus(true,
                                PresenceManagement31.UserStatus.ocsBeRightBack.ToString().ToLowerInvariant(),
                                l_sOCS_UserPresenceStatusBeRightBack);

                        // With Lync sync on, appear-offline is not registered, so it cannot be
                        // chosen and m_statusUnavailable stays unset in this mode.
                        if (!SyncLyncStatus)
                        {
                            m_statusUnavailable =
                            base.AddStatus(false,
                                    PresenceManagement31.UserStatus.ocsAppearOffline.ToString().ToLowerInvariant(),
                                    l_sOCS_UserPresenceStatusAppearOffline);
                        }

                        base.AddStatus(true,
                                PresenceManagement31.UserStatus.ocsBusy.ToString().ToLowerInvariant(),
                                l_sOCS_UserPresenceStatusBusy);
                        base.AddStatus(true,
                                PresenceManagement31.UserStatus.ocsAway.ToString().ToLowerInvariant(),
                                l_sOCS_UserPresenceStatusAway);

                        // When Lync sync is on, "ocsappearoffline" is not registered, so this call
                        // leaves OwnStatus unchanged.
                        DoOwnStatus(PresenceManagement31.UserStatus.ocsAppearOffline);

                        break;
                    }
                default:
                    {
                        Failure.DoDevelopmentRequest("Unknown DeploymentMode = " + DeploymentMode.ToString());
                        break;
                    }
            }
            TWL("SetUserPresenceStates", DeploymentMode);
        }

        /// <summary>
        /// Returns the server's presence entries for the signed-in user, or null when there is no
        /// connected session.
        /// </summary>
        public PresenceStatus[] PresenceStatus()
        {

            PresenceStatus[] olUserData = null;

            if (m_managementPresence == null || m_managementPresence.Connected == false) return olUserData;

            olUserData = m_managementPresence.GetPresenceStatus(new string[] { m_provider.Parameters.Connection.SymUserId }, m_provider.Parameters.Connection.SymUserId);
            return olUserData;

        }

        /// <summary>
        /// Maps entry 0 of the array; the caller must pass a non-empty array.
        /// </summary>
        public PresenceManagement31.UserStatus UserStatus(PresenceStatus[] presencestatus)
        {
            return PresenceManagement31.GetUserStatus(presencestatus[0].userStatus);
        }

        //method for synchronisation OC and Lync
        public void SynchronizeLyncWithUCStatus()
        {
            try
            {
                if (_lyncClient != null)
                {
                    // The current Lync availability is the starting point; newLyncStatus changes
                    // only when the server status needs a different value.
                    Microsoft.Lync.Model.ContactAvailability lync =  _lyncClient.GetLyncState();
                    Microsoft.Lync.Model.ContactAvailability newLyncStatus = lync;


                    // A Lync state of None skips the sync, so nothing is written while Lync
                    // reports no availability.
                    if (lync != Microsoft.Lync.Model.ContactAvailability.None)
                    {
                        PresenceStatus[] olUserStatus = PresenceStatus();
                        if (olUserStatus == null) return;

                        PresenceManagement31.UserStatus eUserStatus = PresenceManagement31.GetUserStatus(olUserStatus[0].userStatus);


                        // Each server status maps to one Lync value. Idle variants that fit are
                        // kept: Lync BusyIdle stays while the server says busy, and FreeIdle stays
                        // while it says away.
                        switch (eUserStatus)
                        {
                            case PresenceManagement31.UserStatus.osc_Unknown:
                            case PresenceManagement31.UserStatus.ocsUnknown:
                            case PresenceManagement31.UserStatus.osc_Unavailable:
                                if (lync != Microsoft.Lync.Model.ContactAvailability.None)
                                    newLyncStatus = _lyncClient.ConvertUCStatusToLyncStatus(eUserStatus);
                                break;
                            case PresenceManagement31.UserStatus.ocsDoNotDisturb:
                                if (lync != Microsoft.Lync.Model.ContactAvailability.DoNotDisturb)
                                    newLyncStatus = Microsoft.Lync.Model.ContactAvailability.DoNotDisturb;
                                break;
                            case PresenceManagement31.UserStatus.osc_Away:
                            case PresenceManagement31.UserStatus.ocsAway:
                                // Both osc_Away and ocsAway map to Lync Away unless Lync already
                                // shows Away or FreeIdle.
                                if (lync != Microsoft.Lync.Model.ContactAvailability.Away &&
                                    lync != Microsoft.Lync.Model.ContactAvailability.FreeIdle)
                                    newLyncStatus = Microsoft.Lync.Model.ContactAvailability.Away;
                                break;
                            case PresenceManagement31.UserStatus.osc_Available:
                            case PresenceManagement31.UserStatus.ocsAvailable:
                                if (lync != Microsoft.Lync.Model.ContactAvailability.Free)
                                    newLyncStatus = Microsoft.Lync.Model.ContactAvailability.Free;
                                break;
                            case PresenceManagement31.UserStatus.osc_BeRightBack:
                            case PresenceManagement31.UserStatus.ocsBeRightBack:
                                if (lync != Microsoft.Lync.Model.ContactAvailability.TemporarilyAway)
                                    newLyncStatus = Microsoft.Lync.Model.ContactAvailability.TemporarilyAway;
                                break;
                            case PresenceManagement31.UserStatus.osc_InMeeting:
                            case PresenceManagement31.UserStatus.osc_Busy:
                            case PresenceManagement31.UserStatus.ocsBusy:
                                // In-meeting and both busy statuses map to Lync Busy unless Lync
                                // already shows Busy or BusyIdle.
                                if (lync != Microsoft.Lync.Model.ContactAvailability.Busy &&
                                    lync != Microsoft.Lync.Model.ContactAvailability.BusyIdle)
                                    newLyncStatus = Microsoft.Lync.Model.ContactAvailability.Busy;
                                break;
                            case PresenceManagement31.UserStatus.osc_DoNotDisturb:
                                if (lync != Microsoft.Lync.Model.ContactAvailability.DoNotDisturb)
                                    newLyncStatus = Microsoft.Lync.Model.ContactAvailability.DoNotDisturb;
                                break;
                            // Appear-offline sets Lync to None unless Lync already shows Offline
                            // or None.
                            case PresenceManagement31.UserStatus.ocsAppearOffline:
                                if (lync != Microsoft.Lync.Model.ContactAvailability.Offline &&
                                    lync != Microsoft.Lync.Model.ContactAvailability.None)
                                    newLyncStatus = Microsoft.Lync.Model.ContactAvailability.None;
                                break;
                        }

                        TWL("SynchronizeLyncWithUCStatus ", "Lync status: " + lync.ToString() + " UC status: " + eUserStatus.ToString());

                        // Update only if Lync reports a change
                        if (lync != newLyncStatus)
                        {
                            TWL("SynchronizeUCWithLyncStatus ", "Lync presence are going to change to: " + newLyncStatus);
                            // Example: the server says osc_Busy and Lync shows Free, so Lync is
                            // changed to Busy; if Lync shows BusyIdle, nothing is sent.
                            _lyncClient.ChangeAvailability(newLyncStatus);
                        }
                    }
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                TW("SynchronizeLyncWithUCStatus, Start: Thread Abort");
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e);
            }
        }

        /// <summary>
        /// Pulls the Lync availability into the server status. Lync None and Offline never change
        /// the server, and a change is sent only when the server is not already in an equivalent
        /// status.
        /// </summary>
        public void SynchronizeUCWithLyncStatus()
        {
            if (_lyncClient != null)
            {
                try
                {
                    Microsoft.Lync.Model.ContactAvailability lyncStatus = _lyncClient.GetLyncState();

                    PresenceStatus[] olUserStatus = PresenceStatus();
                    if (olUserStatus == null) return;

                    PresenceManagement31.UserStatus ucStatus = PresenceManagement31.GetUserStatus(olUserStatus[0].userStatus);
                    PresenceManagement31.UserStatus newUcStatus = ucStatus;
                    
                    // For each Lync value, a server status of either id family that already
                    // matches is kept. Otherwise the Lync client converts the Lync value to a
                    // server status.
                    switch (lyncStatus)
                    {
                        case Microsoft.Lync.Model.ContactAvailability.Busy:
                        case Microsoft.Lync.Model.ContactAvailability.BusyIdle:
                            // Lync Busy or BusyIdle keeps a server status of busy or in a meeting
                            // and replaces anything else.
                            if (ucStatus != PresenceManagement31.UserStatus.ocsBusy &&
                                ucStatus != PresenceManagement31.UserStatus.osc_Busy &&
                                ucStatus != PresenceManagement31.UserStatus.osc_InMeeting)
                                newUcStatus = _lyncClient.ConvertLyncStatusToUCStatus(lyncStatus);
                            break;
                        case Microsoft.Lync.Model.ContactAvailability.DoNotDisturb:
                            if (ucStatus != PresenceManagement31.UserStatus.ocsDoNotDisturb &&
                                ucStatus != PresenceManagement31.UserStatus.osc_DoNotDisturb )
                            newUcStatus = _lyncClient.ConvertLyncStatusToUCStatus(lyncStatus);
                            break;
                        case Microsoft.Lync.Model.ContactAvailability.Free:
                            if (ucStatus != PresenceManagement31.UserStatus.ocsAvailable &&
                                ucStatus != PresenceManagement31.UserStatus.osc_Available)
                            newUcStatus = _lyncClient.ConvertLyncStatusToUCStatus(lyncStatus);
                            break;
                        case Microsoft.Lync.Model.ContactAvailability.TemporarilyAway:
                            if (ucStatus != PresenceManagement31.UserStatus.ocsBeRightBack &&
                                ucStatus != PresenceManagement31.UserStatus.osc_BeRightBack)
                            newUcStatus = _lyncClient.ConvertLyncStatusToUCStatus(lyncStatus);
                            break;
                        case Microsoft.Lync.Model.ContactAvailability.FreeIdle:
                        case Microsoft.Lync.Model.ContactAvailability.Away:
                            if (ucStatus != PresenceManagement31.UserStatus.ocsAway &&
                                ucStatus != PresenceManagement31.UserStatus.osc_Away)
                                newUcStatus = _lyncClient.ConvertLyncStatusToUCStatus(lyncStatus);
                            break;
                        // None and Offline leave newUcStatus equal to ucStatus, so no change is
                        // sent.
                        case Microsoft.Lync.Model.ContactAvailability.None:
                            break;
                        case Microsoft.Lync.Model.ContactAvailability.Offline:
                            break;
                    }

                    TWL("SynchronizeUCWithLyncStatus ", "Lync status: " + lyncStatus.ToString());

                    // Example: Lync shows Away and the server says osc_Available, so the converted
                    // status goes through ConvertToPresenceServiceStatus and ChangeOwnStatus.
                    if (ucStatus != newUcStatus)
                    {
                        Status olPresenceStatus = ConvertToPresenceServiceStatus(newUcStatus);
                        TWL("SynchronizeUCWithLyncStatus ", "UC presence are going to change to: " + olPresenceStatus);
                        // A status that ConvertToPresenceServiceStatus does not cover gives null
                        // and is not sent.
                        if (olPresenceStatus != null)
                        {
                            ChangeOwnStatus(olPresenceStatus);
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    TW("SynchronizeStatus, Start: Thread Abort");
                }
                catch (Exception e)
                {
                    Failure.DoDevelopmentRequest(e);
                }
            }
        }

        /// <summary>
        /// Builds a Status object for a server status. Its id is the lowercased enum name and its
        /// text comes from the OCS label group; statuses not listed give null.
        /// </summary>
        private Status ConvertToPresenceServiceStatus(PresenceManagement31.UserStatus status)
        {
            Status olPresenceStatus = null;

            TWE("ConvertToPresenceServiceStatus", null);

            string sOCStext = null;

            // osc_Unavailable is labelled with the unknown text, and osc_Away with the
            // appear-offline text, as grouped below.
            switch (status)
            {
                case PresenceManagement31.UserStatus.osc_Unknown:
                case PresenceManagement31.UserStatus.osc_Unavailable:
                case PresenceManagement31.UserStatus.ocsUnknown:
                    sOCStext = "Unknown";
                    olPresenceStatus = new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                        status.ToString().ToLowerInvariant(),
                        l_sOCS_UserPresenceStatusUnknown);
                    break;
                case PresenceManagement31.UserStatus.ocsAway:
                    sOCStext = "Away";
                    olPresenceStatus = new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                        status.ToString().ToLowerInvariant(),
                        l_sOCS_UserPresenceStatusAway);
                    break;
                case PresenceManagement31.UserStatus.osc_DoNotDisturb:
                case PresenceManagement31.UserStatus.ocsDoNotDisturb:
                    sOCStext = "DoNotDisturb";
                    olPresenceStatus = new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                        status.ToString().ToLowerInvariant(),
                        l_sOCS_UserPresenceStatusDoNotDisturb);
                    break;
                case PresenceManagement31.UserStatus.osc_BeRightBack:
                case PresenceManagement31.UserStatus.ocsBeRightBack:
                    sOCStext = "BeRightBack";
                    olPresenceStatus = new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                        status.ToString().ToLowerInvariant(),
                        l_sOCS_UserPresenceStatusBeRightBack);
                    break;
                case PresenceManagement31.UserStatus.osc_Busy:
                case PresenceManagement31.UserStatus.osc_InMeeting:
                case PresenceManagement31.UserStatus.ocsBusy:
                    sOCStext = "Busy";
                    olPresenceStatus = new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                        status.ToString().ToLowerInvariant(),
                        l_sOCS_UserPresenceStatusBusy);
                    break;
                case PresenceManagement31.UserStatus.osc_Available:
                case PresenceManagement31.UserStatus.ocsAvailable:
                    sOCStext = "Available";
                    olPresenceStatus = new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                        status.ToString().ToLowerInvariant(),
                        l_sOCS_UserPresenceStatusAvailable);
                    break;
                // osc_Away shares the appear-offline label, so it is shown with that text when
                // synced from Lync.
                case PresenceManagement31.UserStatus.osc_Away:
                case PresenceManagement31.UserStatus.ocsAppearOffline:
                    sOCStext = "Offline or Unavailable";
                    olPresenceStatus = new Siemens.OptiClient.PresenceService.Status("PridaLorUserStatus", true,
                        status.ToString().ToLowerInvariant(),
                        l_sOCS_UserPresenceStatusAppearOffline);
                    break;
            }

            // sOCStext is used only in this trace line.
            TWL("ConvertToPresenceServiceStatus ", "UC presence: " + sOCStext + " convert to Lync status: " + olPresenceStatus);

            return olPresenceStatus;
        }

        #endregion

        #region Trace

        /// <summary>
        /// Entry trace: writes the name with "(E)" and appends the parameters only when they are
        /// non-empty.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (String.IsNullOrEmpty(sParameters) == true)
                TW(sName + " (E)");
            else

                TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// Exit trace: writes the name with "(L)" and appends the return value's text when it is
        /// not null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
                TW(sName + " (L)");
            else
                TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        /// <summary>
        /// Nothing is formatted or written unless tracing is active; all lines share the category
        /// "SSUSS", the same key as the info item.
        /// </summary>
        private void TW(string sText)
        {
            if (Trace.Active == false) return;

            Trace.WriteLine(sText, "SSUSS");
        }

        #endregion
        
        /// <summary>
        /// Event Argument class for UserStatusUpdateEvent.
        /// </summary>
        internal class UserStatusUpdateEventArgs : EventArgs
        {
            /// <summary>
            /// Carries the raw server event unchanged to OwnPresenceUserStatusUpdateEvent
            /// listeners.
            /// </summary>
            private V2PresenceStatusUpdateEvent m_objEvent;

            public UserStatusUpdateEventArgs(V2PresenceStatusUpdateEvent usersStatusUpdate)
            {
                m_objEvent = usersStatusUpdate;
            }

            public V2PresenceStatusUpdateEvent UserStatusUpdate
            {
                get { return m_objEvent; }
            }
        }


        #region Live Timer

        private void LiveStartTimer()
        {
            m_LiveTimer = new System.Threading.Timer(new System.Threading.TimerCallback(LiveTimerCallback),
                null, 1000, Timeout.Infinite);
        }

        private void LiveStopTimer()
        {
            m_LiveTimer = null;
        }

        private void LiveTimerCallback(object state)
        {
            LiveStopTimer();

            TW("TIMER LIVE @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");

            LiveStartTimer();
        }

        #endregion

        #region Management restart for Lync service (Connection lost after service availability and API error)


        /// <summary>
        /// Arms a one-shot check after m_lLyncTimerDuration; the callback re-arms it, so checks
        /// repeat about every 3 seconds plus the time the check takes.
        /// </summary>
        private void LyncConnectionStartTimer()
        {
            m_restartTimer = new System.Threading.Timer(new System.Threading.TimerCallback(LyncConnectionTimerCallback),
                null, m_lLyncTimerDuration, Timeout.Infinite);
        }

        /// <summary>
        /// Disposing and clearing the timer stops any further callback from being armed by this
        /// instance.
        /// </summary>
        private void LyncConnectionStopTimer()
        {
            if(m_restartTimer != null)
            {
                m_restartTimer.Dispose();
                m_restartTimer = null;
            }
        }

        /// <summary>
        /// Stops the current timer, makes sure a Lync client exists, drops it if its connection
        /// check fails, and re-arms the timer.
        /// </summary>
        private void LyncConnectionTimerCallback(object state)
        {
            LyncConnectionStopTimer();

            // A client that was dropped after a failed check is created again here, so the Lync
            // connection is retried on every tick.
            if(_lyncClient == null)
            {
                _lyncClient = new _PresenceService.UserStatusLync(this);
            }

            // A failed check disposes the client; the next tick builds a new one.
            if(_lyncClient.CheckLyncConnection() == false)
            {
                DisposeLyncInterface();
            }

            // Re-armed after the work is done, so two checks never run at the same time from this
            // timer.
            LyncConnectionStartTimer();
        }

        /// <summary>
        /// Disposes the Lync client and clears the field, so the sync paths and the timer see that
        /// no client exists.
        /// </summary>
        private void DisposeLyncInterface()
        {
            if(_lyncClient != null)
            {
                _lyncClient.Dispose();
                _lyncClient = null;
                // Forces a collection and waits for finalizers, so objects left by the disposed
                // client are finalized before the next client is created.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        #endregion
    }
}

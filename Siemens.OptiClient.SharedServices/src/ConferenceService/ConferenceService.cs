/*
 * Keeps local conference templates and active conferences in step with a virtual conference
 * controller server and the events it publishes. A connect notification queues
 * InitializeServiceTask on a private task queue, and a disconnect stops that queue and empties
 * both conference lists. Initialization connects three server management objects with randomized
 * retry delays, reads licenses and web conferencing connectors, subscribes to events filtered to
 * the local user id and loads all conferences. Each event is routed by its runtime type to a
 * handler that finds the template or active conference, locally or from the server, and updates
 * its members, state or web link.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.OptiClient.Base;
using Siemens.OptiClient.ConferenceService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.EventBroker;
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.SharedServices.Params;
using Siemens.OptiClient.Common.UserInfo;
using Siemens.Diagnostics;
using Siemens.OptiClient.IpcService;
using Siemens.Platform;
using Siemens.Platform.Licensing;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.ConferencingService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.UserService;
using Siemens.Symphonia.Services.VirtualConferenceControllerService;
using WebConferenceConnectorConfigurationDTO = Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceConnectorConfigurationDTO;
using GetWebConnectorUserPropertiesResultArgs = Siemens.Symphonia.Services.VirtualConferenceControllerService.GetWebConnectorUserPropertiesResultArgs;
using ConferenceDtosResultArgs = Siemens.Symphonia.Services.VirtualConferenceControllerService.ConferenceDtosResultArgs;
using ConferenceDtoResultArgs = Siemens.Symphonia.Services.VirtualConferenceControllerService.ConferenceDtoResultArgs;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;
using Siemens.Symphonia.Services.EventBrokerWebService;

namespace Siemens.OptiClient.SharedServices.ConferenceService
{
    /// <summary>
    /// Subclasses the base conference service. It supplies the factories that create this
    /// namespace's Conference, answers the provider-list and delete requests, and fills the
    /// template and active-conference managers from the server. A template and its active
    /// counterpart share one conference id, so most handlers look up both by that id.
    /// </summary>
    public class ConferenceService : Siemens.OptiClient.ConferenceService.ConferenceService
    {
        #region variables

        /// <summary>
        /// Static readonly texts are fetched from the language resources once, when the type is
        /// first initialized. Changing the language later does not refresh them. The disconnect,
        /// not-ready and connection-problem texts feed the status item whenever initialization or
        /// the connection handler sets it to FAILED.
        /// </summary>
        private static readonly string l_sDisconnectText = Siemens.Runtime.Lng.GetString("ConferenceService", "DisconnectText.Text", "VirtualConferenceService is not connected");
        private static readonly string l_sDisconnectSolutionText = Siemens.Runtime.Lng.GetString("ConferenceService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string l_sServiceNotReadyText = Siemens.Runtime.Lng.GetString("ConferenceService", "ServiceNotReady.Text", "The VirtualConferenceService or the dependencies are not complete ready.");
        private static readonly string l_sConnectionProblemText = Siemens.Runtime.Lng.GetString("ConferenceService", "ConnectionProblemText.Text", "VirtualConferenceService service has lost the connection to the PridaLor server.");

        private static readonly string l_sPassword = Siemens.Runtime.Lng.GetString("ConferenceService", "password.Text", "Password");
        private static readonly string l_sUserID = Siemens.Runtime.Lng.GetString("ConferenceService", "userID.Text", "User ID");
        private static readonly string l_sName = Siemens.Runtime.Lng.GetString("ConferenceService", "name.Text", "User Display Name");
        private static readonly string l_sTip = Siemens.Runtime.Lng.GetString("ConferenceService", "tip.ToolTipText", "Enter your {0}");

        static string WEB_CONF_SAMETIME = Siemens.Runtime.Lng.GetString("ConferenceService", "comboBoxWebConferenceProvider.WebConfSametime.Item", "Sametime");
        static string WEB_CONF_LIFEMEETING = Siemens.Runtime.Lng.GetString("ConferenceService", "comboBoxWebConferenceProvider.WebConfLifemeeting.Item", "Live Meeting");
        static string WEB_CONF_NETVIEWER = Siemens.Runtime.Lng.GetString("ConferenceService", "comboBoxWebConferenceProvider.WebConfNetViewer.Item", "NetViewer");
        static string WEB_CONF_WEBEX = Siemens.Runtime.Lng.GetString("ConferenceService", "comboBoxWebConferenceProvider.WebConfWebEx.Item", "WebEx");
        /// <summary>
        /// These are format texts for String.Format. The initiator text takes the display name as
        /// {0} and the conference title as {1}, while the _1 variant takes only the title as {0}.
        /// For example, display name u1 and title Weekly give "The initiator u1 could not join the
        /// conference Weekly."
        /// </summary>
        static string SERVER_ERROR_INITIATOR_CANNOT_JOIN = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxInitiatorCannotJoin", "The initiator {0} could not join the conference {1}.");
        static string SERVER_ERROR_INITIATOR_CANNOT_JOIN_1 = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxInitiatorCannotJoin1", "The initiator could not join the conference {0}.");
        static string SERVER_MSG_USER_REJECTED_TO_JOIN = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxUserRejectedToJoin", "The user {0} rejected to join the conference {1}.");
        static string SERVER_MSG_USER_JOIN_TIMEOUT = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxUserJoinTimeout", "The user {0} didn't answer the join request for the conference {1}.");
        static string SERVER_MSG_WEB_CONFERENCE_FAILED = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxWebConferenceFailed", "The web conference could not be established for the conference {0}.#Additional Information:#{1}");
        static string SERVER_MSG_WEB_CONFERENCE_FAILED1 = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxWebConferenceFailed1", "The web conference could not be established for the conference {0}.");
        static string MSGBOX_CONFERENCE_SERVICE = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxConferenceService", "Conference Service");
        static string WEBCONF_NOT_POSSIBLE = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxWebConferenceNotPossible", "Starting a Web Conference is not possible.");
        static string UPDATE_SERVER = Siemens.Runtime.Lng.GetString("ConferenceService", "msgBoxUpdateServer", "Contact your Admin to update the server.");
        /// <summary>
        /// Takes the connector name as {0}. WebConferencing_ParametersChanged shows it in a warning
        /// box when the server rejects a connector's settings.
        /// </summary>
        static string UPDATE_WEBPROVIDER_FAILED = Siemens.Runtime.Lng.GetString("ConferenceService", "UpdateWebProviderFailed", "Web conferencing provider {0} could not be configured successfully for this user with these settings.");
        static string ADHOC_TITLE = Siemens.Runtime.Lng.GetString("ConferenceService", "conferenceTitle.Text", "Ad-hoc conference");
        #endregion

        /// <summary>
        /// The owning provider supplies the connection parameters, the Connected and Disconnected
        /// events, the KeepConnected setting, and the status and user info item lists.
        /// </summary>
        SharedServicesProvider m_provider;
        private String m_sCategory = "SSVCS";
        /// <summary>
        /// Runs InitializeServiceTask off the notifying thread. Start starts the queue before
        /// queuing the task, and Stopp stops it; the same queue is started again on the next
        /// connect.
        /// </summary>
        private TaskQueue m_taskqueue = new TaskQueue("VirtualConferenceControllerTaskQueue", 10);

        /// <summary>
        /// Rebuilt on every pass of the connect loop. It is internal, so other classes of the
        /// assembly can reach the current instance.
        /// </summary>
        internal UserServiceManagement m_managementUserService;
        /// <summary>
        /// The current controller for conferences and web connectors. It is null until the first
        /// initialization pass creates it and is replaced on each pass, and nearly every server
        /// call and delete request goes through it.
        /// </summary>
        private VirtualConferenceControllerManagement m_managementVirtualConferenceController;
        /// <summary>
        /// Started only after the user service succeeds. It also supplies the
        /// suppressJoinLeftIndicationCount parameter read after the connect loop.
        /// </summary>
        private ConferencingControllerManagement m_managementConferencingController;
        private EventBrokerService m_eventBrokerService;
        /// <summary>
        /// The handler object passed to the event broker subscription; Stopp drops this reference.
        /// </summary>
        private EventHandler<EventBrokerEventArgs> m_EventBrokerEventHandler;

        /// <summary>
        /// The single status item for this service. Start adds it and Stopp removes it, and
        /// initialization, the controller's connection handler and Stopp switch it between OK,
        /// FAILED and ERROR.
        /// </summary>
        InfoItem m_infoitemMain = new InfoItem("ConferenceService", ComponentStates.OK, "", "");
        /// <summary>
        /// Set whenever a connect or fetch step fails. Once it is set, a later pass in which the
        /// user service starts marks the service connected and the status item OK.
        /// </summary>
        bool m_boolVCCError = false;

        /// <summary>
        /// Published to other components through the topic in the attribute. The credentials method
        /// below raises it synchronously and reads the answer from the same args object.
        /// </summary>
        [EventPublication("ipc://Security/SametimeCredentialsRequest")]
        public event EventHandler<IpcSTCredentialsEventArgs> SametimeCredentialsRequest;

        /// <summary>
        /// Both maps go from a web connector name to its connector type id. The all map holds every
        /// enabled connector whose user properties could be read. The valid map holds the subset
        /// the server marks valid and is also updated when the user changes connector settings.
        /// </summary>
        Dictionary<string, int> m_listValidWebConferenceProviders = new Dictionary<string, int>();
        Dictionary<string, int> m_listAllWebConferenceProviders = new Dictionary<string, int>();

        /// <summary>
        /// Holds ids of ad-hoc conferences whose web part should start automatically. An entry is
        /// consumed by a created event that adds the active conference, or by a started event.
        /// List.Remove drops only the first match, so an id added twice leaves one entry behind.
        /// </summary>
        List<string> m_listStartedAdHocWebConferences = new List<string>();

        /// <summary>
        /// Only wires events and stores references; no server contact happens until a Connected
        /// notification arrives.
        /// </summary>
        internal ConferenceService(SharedServicesProvider provider, EventBrokerService eventBrokerService, ContactDirectoryService serviceContactDirectory)
            : base(provider)
        {
            TWE("ConferenceService._ctor");

            EventInspector.Register(this);

            m_provider = provider;

            m_listStartedAdHocWebConferences.Clear();

            // Connection events come from the contact directory service when the provider has one,
            // otherwise from the provider itself. Dispose tests the same condition to unsubscribe,
            // so the provider's contact directory service must not change in between.
            if (m_provider.ContactDirectoryService == null)
            {
                m_provider.Connected += Provider_Connected;
                m_provider.Disconnected += Provider_Disconnected;
            }
            else
            {
                m_provider.ContactDirectoryService.Connected += Provider_Connected;
                m_provider.ContactDirectoryService.Disconnected += Provider_Disconnected;
            }
            
            // Forwards parameter changes made after initialization. Connector settings go to the
            // server, and the conference dial-in defaults are copied into the base properties.
            m_provider.Parameters.WebConferencing.WebConferencingConnectorPropertyChanged += WebConferencing_ParametersChanged;
            m_provider.Parameters.Conference.ConferencePropertyChanged +=Conference_ConferencePropertyChanged;

            m_eventBrokerService = eventBrokerService;

            TWL("ConferenceService._ctor");
        }

        /// <summary>
        /// Copies both dial-in defaults from the parameters. InitializeServiceTask also calls it
        /// directly, with null args, once the conferences are loaded.
        /// </summary>
        private void Conference_ConferencePropertyChanged(object sender, EventArgs e)
        {
			TWE("Conference_ConferencePropertyChanged");
			DialInDefaultModeratedConference = m_provider.Parameters.Conference.DialInDefaultModeratedConference;
			DialInDefaultOpenConference = m_provider.Parameters.Conference.DialInDefaultOpenConference;
            TWL("Conference_ConferencePropertyChanged");
        }

        /// <summary>
        /// Registers a conference id so that its web part is joined automatically when the matching
        /// created or started event arrives.
        /// </summary>
        public void AddStartedAdHocWebConference(string sConferenceId)
        {
            m_listStartedAdHocWebConferences.Add(sConferenceId);
        }

        /// <summary>
        /// Pushes each edited connector's properties to the server for the local user. The outcome
        /// is mirrored in the connector's Valid flag and in the valid-providers map. Without the
        /// web conference license, every change is ignored and only traced.
        /// </summary>
        private void WebConferencing_ParametersChanged(object sender, EventArgs e)
        {
            TWE("WebConferencing_ParametersChanged");
            if (LicenseWebConference)
            {
                foreach (WebConferencingConnector con in m_provider.Parameters.WebConferencing.Connectors)
                {
                    // Connectors with null or empty properties are skipped and keep their previous
                    // validity.
                    if (con.Properties != null && con.Properties.Length>0)
                    {
                        // Relies on the controller created by InitializeServiceTask and sends the
                        // local user's SymUserId along with the connector id.
                        ServiceResultArgs result = m_managementVirtualConferenceController.SetWebConnectorUserProperties(con.ConnectorId, con.Properties, m_provider.Parameters.Connection.SymUserId);
                        con.Valid = result.Successful;
                        if (result.Successful)
                        {
                            // Because of the ContainsKey guard, a connector already listed as
                            // valid keeps the id it was first added with.
                            if (!m_listValidWebConferenceProviders.ContainsKey(con.Name))
                            {
                                m_listValidWebConferenceProviders.Add(con.Name, con.ConnectorId);
                            }
                        }
                        else
                        {
                            TW("WebConferencingProvider " + con.Name + " could not be configured successfully for this user with these settings.");
                            // Shows a modal warning for each failing connector, so two failing
                            // connectors give two boxes. The connector is then dropped from the
                            // valid map so it is no longer offered.
                            Siemens.OptiClient.Forms.MessageBox.Show(string.Format(UPDATE_WEBPROVIDER_FAILED, con.Name), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                            if (m_listValidWebConferenceProviders.ContainsKey(con.Name))
                            {
                                m_listValidWebConferenceProviders.Remove(con.Name);
                            }
                        }
                    }
                }
            }
            else
            {
                TW("WebConferencing_ParametersChanged Warning: changes ignored due to missing license.");
            }
            TWL("WebConferencing_ParametersChanged");
        }

        /// <summary>
        /// Disconnection of the chosen source stops the service and clears its conference lists.
        /// </summary>
        private void Provider_Disconnected(object sender, System.EventArgs e)
        {
            TWE("Provider_Disconnected");
            Stopp();
            TWL("Provider_Disconnected");
        }

        /// <summary>
        /// Every Connected notification queues a new initialization, which rebuilds all server
        /// connections from scratch.
        /// </summary>
        private void Provider_Connected(object sender, System.EventArgs e)
        {
            TWE("Provider_Connected");
            Start();
            TWL("Provider_Connected");
        }

        /// <summary>
        /// Adds the status item and queues the server work, so the thread that raised Connected is
        /// not blocked by the connect retries.
        /// </summary>
        private void Start()
        {
            TWE("Start");

            m_provider.AddInfoItem(m_infoitemMain);

            m_taskqueue.Start();
            m_taskqueue.Invoke(new MethodDelegate(InitializeServiceTask));

            TWL("Start");
        }

        /// <summary>
        /// Undoes Start. It removes the status item, stops the queue and removes every template and
        /// active conference, taking active ones out of the connection manager first. The status
        /// item is then set to ERROR and IsConnected is cleared.
        /// </summary>
        private void Stopp()
        {
            TWE("Stopp");

            m_provider.RemoveInfoItem(m_infoitemMain);
            m_taskqueue.Stop();

            m_EventBrokerEventHandler = null;

            //clear list of templates and conferences
            List<Conference> l_listToDeleteBusiness = new List<Conference>();
            List<Conference> l_listToDeleteActive = new List<Conference>();
            // The items are first copied into plain lists, so the removals below do not run while
            // a manager's Items is being enumerated.
            foreach (Conference businessConference in TemplatesManager.Items)
            {
                l_listToDeleteBusiness.Add(businessConference);
            }
            foreach (Conference activeConference in ConferencesManager.Items)
            {
                l_listToDeleteActive.Add(activeConference);
            }
            foreach (Conference businessConference in l_listToDeleteBusiness)
            {
                RemoveTemplate(businessConference);
            }
            foreach (Conference activeConference in l_listToDeleteActive)
            {
                // Each active conference leaves the connection manager before it leaves the
                // conference list.
                ConnectionManager.Remove(activeConference);
                RemoveConference(activeConference);
            }

            m_infoitemMain.ChangeTo(ComponentStates.ERROR, "The connection with the PridaLor Conference Service is down.");
            IsConnected = false;

            TWL("Stopp");
        }

        /// <summary>
        /// Unsubscribes the connection and connector-settings handlers from the same source the
        /// constructor chose, then lets the base class dispose.
        /// </summary>
        protected override void Dispose(bool bCalledFromCode)
        {
            if (m_provider.ContactDirectoryService == null)
            {
                m_provider.Connected -= Provider_Connected;
                m_provider.Disconnected -= Provider_Disconnected;
            }
            else
            {
                m_provider.ContactDirectoryService.Connected -= Provider_Connected;
                m_provider.ContactDirectoryService.Disconnected -= Provider_Disconnected;
            }
            m_provider.Parameters.WebConferencing.WebConferencingConnectorPropertyChanged -= WebConferencing_ParametersChanged;

            base.Dispose(bCalledFromCode);
        }

#region TaskQueue Stuff

        /// <summary>
        /// Start method containing all the work of the service start
        /// </summary>
        private void InitializeServiceTask()
        {
            TWE("InitializeServiceTask");

            try
            {
                // Phase one starts the user service, the conferencing controller and the virtual
                // conference controller in that order, each only after the previous one succeeded.
                // Phase two probes and loads the conferences. Any exception ends the task and is
                // reported.
                ServiceResultArgs result = new ServiceResultArgs(false);
                // The retry delay grows linearly with a random factor: delay = retryCount * 3000 *
                // r, with r in [0,1), capped at 60000 ms. For example, retry 3 with r = 0.5 gives
                // 4500 ms, and retry 30 with r = 0.9 gives 81000, which is capped to 60000.
                int iRetryCount = 1;
                int maximalAverageDelayTime = 3000; // milli seconds
                int delayTimeMax = 60000;   // milli seconds
                Random delayRandom = new Random();
                int delayTime;

                // Each pass discards the earlier management objects and starts fresh ones with the
                // same connection parameters from the provider.
                do
                {
                    // CleanUp object for UserService to avoid performance issues
                    m_managementUserService = null;

                    // A fresh user service object is created on each pass, and its result decides
                    // whether the two controllers are started at all.
                    m_managementUserService = new UserServiceManagement();
                    result = m_managementUserService.Start(m_provider.Parameters.Connection.Server, m_provider.Parameters.Connection.Port,
                        m_provider.Parameters.Connection.Userid, m_provider.Parameters.Connection.PasswordDecrypt,
                        m_provider.Parameters.Connection.UseHttps, m_provider.Parameters.Connection.UseStandardProxy, m_provider.Parameters.Connection.SingleSignOn);

                    if (result.Successful)
                    {
                        // The previous conferencing controller is cleaned up before its reference
                        // is replaced.
                        if (m_managementConferencingController != null)
                        {
                            m_managementConferencingController.CleanUp();
                            m_managementConferencingController = null;
                        }

                        m_managementConferencingController = new ConferencingControllerManagement();
                        result = m_managementConferencingController.Start(m_provider.Parameters.Connection.Server, m_provider.Parameters.Connection.Port,
                            m_provider.Parameters.Connection.Userid, m_provider.Parameters.Connection.PasswordDecrypt,
                            m_provider.Parameters.Connection.UseHttps, m_provider.Parameters.Connection.UseStandardProxy, m_provider.Parameters.Connection.SingleSignOn);

                        // Runs after the conferencing controller start, whatever that start
                        // returned, once an earlier pass has set the error flag.
                        if (m_boolVCCError)
                        {
                            IsConnected = true;
                            m_infoitemMain.ChangeTo(ComponentStates.OK);
                        }
                    }

                    if (result.Successful)
                    {
                        // The ConnectedChanged handler is detached before CleanUp, so the
                        // discarded controller no longer calls into this service.
                        if (m_managementVirtualConferenceController != null)
                        {
                            m_managementVirtualConferenceController.ConnectedChanged -= ManagementVirtualConferenceController_ConnectedChanged;
                            m_managementVirtualConferenceController.CleanUp();
                            m_managementVirtualConferenceController = null;
                        }

                        m_managementVirtualConferenceController = new VirtualConferenceControllerManagement();
                        result = m_managementVirtualConferenceController.Start(m_provider.Parameters.Connection.Server, m_provider.Parameters.Connection.Port,
                            m_provider.Parameters.Connection.Userid, m_provider.Parameters.Connection.PasswordDecrypt,
                            m_provider.Parameters.Connection.UseHttps, m_provider.Parameters.Connection.UseStandardProxy, m_provider.Parameters.Connection.SingleSignOn);

                        // A failed controller start with KeepConnected off ends the loop. With
                        // KeepConnected on, the status item goes to FAILED, the thread waits
                        // through WaitingForReconnect and the loop tries again.
                        if (!result.Successful)
                        {
                            m_boolVCCError = true;
                            if (!m_provider.KeepConnected)
                            {
                                break;
                            }

                            m_infoitemMain.ChangeTo(ComponentStates.FAILED, l_sDisconnectText, l_sDisconnectSolutionText);

                            delayTime = (int)(iRetryCount++ * maximalAverageDelayTime * delayRandom.NextDouble());
                            if (delayTime > delayTimeMax) delayTime = delayTimeMax;
                            TW("delayTime for reconnect = " + delayTime.ToString());
                            // The delay is divided by ten before it is handed to
                            // WaitingForReconnect, so 4500 ms gives 450.
                            int reconnectFactor = delayTime / 10;
                            m_managementVirtualConferenceController.WaitingForReconnect(reconnectFactor);
                        }

                    }
                    else
                    {
                        // Reached when the user service or the conferencing controller failed to
                        // start.
                        m_boolVCCError = true;
                        if (!m_provider.KeepConnected || m_boolVCCError)
                        {
                            break;
                        }

                        m_infoitemMain.ChangeTo(ComponentStates.FAILED, l_sDisconnectText, l_sDisconnectSolutionText);

                        delayTime = (int)(iRetryCount++ * maximalAverageDelayTime * delayRandom.NextDouble());
                        if (delayTime > delayTimeMax) delayTime = delayTimeMax;
                        TW("delayTime for reconnect = " + delayTime.ToString());
                        int reconnectFactor = delayTime / 10;
                        m_managementVirtualConferenceController.WaitingForReconnect(reconnectFactor);
                    }

                    // A successful pass leaves the loop. A failed pass runs again only when the
                    // retry branches above did not break out.
                    if (result.Successful)
                    {
                        break;
                    }

                } while (!result.Successful);

                int i;
                // Reads suppressJoinLeftIndicationCount from the conferencing controller. Text
                // that is not a valid Int32 gives 0, so "3" sets 3 and "x" sets 0.
                i = Int32.TryParse(m_managementConferencingController.GetParameter("suppressJoinLeftIndicationCount"), out i) ? i : 0;
                SuppressJoinLeftIndicationCount = i;

                // Phase two runs only after all three starts succeeded.
                if (result.Successful)
                {
                    do
                    {
                        // A probe request: only its success is used, and GetAllConferences reads
                        // the conferences again below.
                        result = TryGetConferences();


                        if (result.Successful)
                        {
                            m_infoitemMain.ChangeTo(ComponentStates.OK);
                            // Connection state changes are watched only after the probe succeeded.
                            // The handler is detached again before the controller is replaced on
                            // the next initialization.
                            m_managementVirtualConferenceController.ConnectedChanged += new EventHandler(ManagementVirtualConferenceController_ConnectedChanged);

                            // Each license flag is set only when its license object is returned.
                            // If the license service is missing, all three flags keep their
                            // current values.
                            ILicenseService licenseservice = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
                            if (licenseservice == null)
                            {
                                if (Trace.Active)
                                    TW("ConferenceDialog.Conference_StartableChanged.RequestLicencse (L) - could't find license service");
                            }
                            else
                            {
                                License license = licenseservice.RequestLicense("Siemens.OptiClient.ConferenceService.MeetMeConference");
                                if (license == null)
                                {
                                    if (Trace.Active)
                                        TW("ConferenceService.InitializeServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.ConferenceService.MeetMeConference) == null");
                                }
                                else
                                    LicenseMeetMeConference = license.State == LicenseState.Valid;

                                license = licenseservice.RequestLicense("Siemens.OptiClient.ConferenceService.WebConference");
                                if (license == null)
                                {
                                    if (Trace.Active)
                                        TW("ConferenceService.InitializeServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.ConferenceService.WebConference) == null");
                                }
                                else
                                    LicenseWebConference = license.State == LicenseState.Valid;

                                license = licenseservice.RequestLicense("Siemens.OptiClient.ConferenceService.AdHocConference");
                                if (license == null)
                                {
                                    if (Trace.Active)
                                        TW("ConferenceService.InitializeServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.ConferenceService.AdHocConference) == null");
                                }
                                else
                                   LicenseAdHocConference = license.State == LicenseState.Valid;
                            }

                            // initialize list of WebConferenceConnectors (providers) - if available
                            if (LicenseWebConference)
                            {
                                // Both maps and the parameter connector list are rebuilt from
                                // scratch on every initialization, so connectors from an earlier
                                // connection disappear.
                                m_listAllWebConferenceProviders.Clear();
                                m_listValidWebConferenceProviders.Clear();
                                m_provider.Parameters.WebConferencing.ClearWebConferenceConnectors();
                                // Null or empty connector types, or a missing controller, leave
                                // both maps empty.
                                int[] iconntypes = Server_GetWebConferenceConnectorTypes();
                                if ((iconntypes != null) && (iconntypes.Length > 0) && (m_managementVirtualConferenceController != null))
                                {
                                    foreach (Int32 iconn in iconntypes)
                                    {
                                        WebConferenceConnectorConfigurationDTO[] aconnectors = m_managementVirtualConferenceController.GetConfiguredWebConnectors(iconn);
                                        if ((aconnectors != null) && (aconnectors.Length > 0))
                                        {
                                            foreach (WebConferenceConnectorConfigurationDTO connector in aconnectors)
                                            {
                                                // Disabled connectors are skipped entirely and
                                                // appear in neither map.
                                                if (connector.enabled)
                                                {
                                                    // User properties are requested per connector type,
                                                    // for the current UI locale and the local user. An
                                                    // unsuccessful request leaves the connector out.
                                                    GetWebConnectorUserPropertiesResultArgs props = m_managementVirtualConferenceController.GetWebConnectorUserProperties(iconn, Lng.GetLocaleFromLanguageId(Lng.LngId), m_provider.Parameters.Connection.SymUserId);
                                                    if (props.Successful)
                                                    {
                                                        // The first connector with a given name wins; a
                                                        // later connector with the same name, even of
                                                        // another type, is ignored.
                                                        if (!m_listAllWebConferenceProviders.ContainsKey(connector.name))
                                                        {
                                                            m_listAllWebConferenceProviders.Add(connector.name, iconn);

                                                            WebConferencingConnector con = new WebConferencingConnector();
                                                            con.Name = connector.name;
                                                            con.ConnectorId = iconn;
                                                            con.Properties = props.WebConnectorUserProperties.configurationProperties;
                                                            con.Valid = props.WebConnectorUserProperties.connectorValid;
                                                            m_provider.Parameters.WebConferencing.AddWebConferencingConnector(con);

                                                            // Validity comes from the server's properties
                                                            // answer, so a connector can be in the all map
                                                            // without being offered as valid.
                                                            if (props.WebConnectorUserProperties.connectorValid && !m_listValidWebConferenceProviders.ContainsKey(con.Name))
                                                            {
                                                                m_listValidWebConferenceProviders.Add(con.Name, iconn);
                                                            }
                                                        } 
                                                    }                                                  
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Subscribes to the conference event topic with a selector that
                            // matches only this user's id; for example, user id u1 gives the
                            // filter constant followed by " = ('u1')". Events reach
                            // EventBroker__ConferenceEvent.
                            m_EventBrokerEventHandler = new EventHandler<EventBrokerEventArgs>(EventBroker__ConferenceEvent);
                            m_eventBrokerService.Subscribe(VirtualConferenceConstants.VCC_EVENT_TOPIC, VirtualConferenceConstants.VCC_USER_ID + " = ('" + m_provider.Parameters.Connection.SymUserId + "')", m_EventBrokerEventHandler);

                            // Runs after the subscription is in place, so events can arrive while
                            // the lists are being filled. Its result is not checked.
                            GetAllConferences();

                            // Copies the dial-in defaults once now; later parameter changes arrive
                            // through the subscribed event.
                            Conference_ConferencePropertyChanged(this, null);

                            // IsConnected becomes true only after licenses, connectors and
                            // conferences have been loaded.
                            IsConnected = true;
                        }
                        else
                        {
                            m_boolVCCError = true;
                            if (!m_provider.KeepConnected || m_boolVCCError)
                            {
                                break;
                            }

                            TW("VCC service or the dependencies are not ready, automaticly reconnect is started!");
                            m_infoitemMain.ChangeTo(ComponentStates.FAILED, l_sServiceNotReadyText, l_sDisconnectSolutionText);

                            delayTime = (int)(iRetryCount++ * maximalAverageDelayTime * delayRandom.NextDouble());
                            if (delayTime > delayTimeMax) delayTime = delayTimeMax;
                            TW("delayTime for reconnect = " + delayTime.ToString());
                            int reconnectFactor = delayTime / 10;
                            m_managementVirtualConferenceController.WaitingForReconnect(reconnectFactor);
                        }

                    } while (!result.Successful && !m_boolVCCError);
                }

            }
            catch (Exception ex)
            {
                // Any exception ends the task without a retry. It is reported, and the memory log
                // below still runs.
                Failure.DoDevelopmentRequest(ex);
            }

            //log memory usage
            Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("ConferenceService started");

            TWL("InitializeServiceTask");
        }

        /// <summary>
        /// Mirrors the controller's Connected flag into the status item: OK when connected,
        /// otherwise FAILED with the connection-problem texts.
        /// </summary>
        private void ManagementVirtualConferenceController_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_managementVirtualConferenceController.Connected)
            {
                m_infoitemMain.ChangeTo(ComponentStates.OK);
            }
            else
            {
                m_infoitemMain.ChangeTo(ComponentStates.FAILED, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

#endregion

        #region standard databinding functions

        /// <summary>
        /// Exposes the current controller. It is null before the first initialization and a new
        /// object after each reconnect, so a stored reference can point to a discarded instance.
        /// </summary>
        internal VirtualConferenceControllerManagement VirtualConferenceControllerManagement
        {
            get
            {
                return m_managementVirtualConferenceController;
            }
        }

        //UserConferences (active conferences)

        public override Siemens.OptiClient.ConferenceService.Conference NewTemplate()
        {
            // Factories used by the base class. Both create this namespace's Conference bound to
            // this service, so the casts in the delete requests succeed for objects made here.
            return new Conference(this);
        }

        protected override Siemens.OptiClient.ConferenceService.Conference NewConference()
        {
            return new Conference(this);
        }

        /// <summary>
        /// Raises the credentials request. Only when the answer is marked valid are the user name,
        /// password and host name copied into the web conference's connector configuration. Without
        /// subscribers, nothing changes.
        /// </summary>
        internal void GetSameTimeCredentials(Siemens.Symphonia.Services.VirtualConferenceControllerWebService.WebConferenceDTO dtoWebConference)
        {
            if (SametimeCredentialsRequest != null)
            {
                IpcSTCredentialsEventArgs args = new IpcSTCredentialsEventArgs();
                SametimeCredentialsRequest(this, args);

                if (args.areValid)
                {
                    dtoWebConference.webConferenceConnectorConfiguration.userName = args.UserName;
                    dtoWebConference.webConferenceConnectorConfiguration.password = args.UserPassword;
                    dtoWebConference.webConferenceConnectorConfiguration.fullyQualifiedHostName = args.ServerName;
                }
            }
        }

        /// <summary>
        /// Looks up an id in the active list when bActive is set, otherwise in the templates. On a
        /// miss, and only when bSearchOnServer is set and a controller exists, it asks the server
        /// for that id and type, adds the result to the matching list and returns it. Null means
        /// not found.
        /// </summary>
        private Conference GetConferenceById(String sId, bool bActive, bool bSearchOnServer, Boolean bTest)
        {
            if (bActive)
            {
                foreach (Conference conference in ConferencesManager.Items)
                {
                    if(conference.Id == sId)
                    {
                        return conference;
                    }
                }
            }
            else
            {
                foreach (Conference conference in TemplatesManager.Items)
                {
                    if (conference.Id == sId)
                    {
                        return conference;
                    }
                }
            }
            

            if (bSearchOnServer == false)
            {
                return null;
            }

            if(m_managementVirtualConferenceController == null)
            {
                return null;
            }

            if (bActive)
            {
                // A successful answer with an empty id counts as not found, so nothing is added.
                ConferenceDtoResultArgs args = m_managementVirtualConferenceController.GetConferenceEx(sId, (int)VirtualConferenceControllerManagement.ConferenceTypes.ACTIVE);
                if (args.Successful && String.IsNullOrEmpty(args.Dto.id) == false)
                {
                    Conference conference = new Conference(this, args.Dto);
                    AddConference(conference);
                    return conference;
                }
            }
            else
            {
                ConferenceDtoResultArgs args = m_managementVirtualConferenceController.GetConferenceEx(sId, (int)VirtualConferenceControllerManagement.ConferenceTypes.TEMPLATE);
                if (args.Successful && String.IsNullOrEmpty(args.Dto.id) == false)
                {
                    Conference conference = new Conference(this, args.Dto);
                    AddTemplate(conference);
                    return conference;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the field itself rather than a copy, so callers see later changes, such as
        /// initialization clearing the map.
        /// </summary>
        public override Dictionary<string, Int32> GetValidWebConferenceProviders()
        {
            return m_listValidWebConferenceProviders;
        }

        public override Dictionary<string, Int32> GetAllWebConferenceProviders()
        {
            return m_listAllWebConferenceProviders;
        }

        /// <summary>
        /// Returns null when no controller exists or when the call throws. Exceptions are reported
        /// and not passed on.
        /// </summary>
        public WebConferenceConnectorConfigurationDTO[] Server_GetConfiguredWebConnectors(Int32 iMeetingSvcType)
        {
            WebConferenceConnectorConfigurationDTO[] aConfiguration = null;

            try
            {
                if (m_managementVirtualConferenceController != null)
                {
                        aConfiguration = m_managementVirtualConferenceController.GetConfiguredWebConnectors(iMeetingSvcType);
                }
            }
            catch (Exception exc)
            {
                Failure.DoDevelopmentRequest(exc);
            }

            return aConfiguration;
        }

        /// <summary>
        /// Follows the same pattern: returns null when there is no controller or on an exception.
        /// </summary>
        public Int32[] Server_GetWebConferenceConnectorTypes()
        {
            Int32[] aConfiguration = null;

            try
            {
                if (m_managementVirtualConferenceController != null)
                {
                    aConfiguration = m_managementVirtualConferenceController.GetWebConferenceConnectorTypes();
                }
            }
            catch (Exception exc)
            {
                Failure.DoDevelopmentRequest(exc);
            }
            return aConfiguration;
        }

        /// <summary>
        /// Try to get the conferences from the server - no timeout issue detection.
        /// If the conferences couldn't be received the function can be called again to try again.
        /// </summary>
        /// <returns>Returns the list of conferences in a ResultArgs object</returns>
        private ServiceResultArgs TryGetConferences()
        {
            // The result starts as a failure. It becomes a success only when the template request
            // succeeds; otherwise it holds the request's exception or the caught one.
            ServiceResultArgs result = new ServiceResultArgs(false);

            try
            {
                // Try to get the list of Conferences for our user from the service.
                ConferenceDtosResultArgs argsResult = m_managementVirtualConferenceController.GetConferencesForUserEx(0, m_provider.Parameters.Connection.SymUserId, 1);

                if (argsResult.Successful)
                {
                    result.ChangeTo(true);
                    return result;
                }
                else
                {
                    result.ChangeTo(argsResult.Exception);
                }
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
                result.ChangeTo(ex);
            }

            return result;
        }

        /// <summary>
        /// Loads templates (type 1) and then pre-active conferences (type 2) for the local user.
        /// Success is returned only when both requests succeed. If either fails, the failed
        /// request's exception is returned, and templates already merged stay in the list.
        /// </summary>
        private ServiceResultArgs GetAllConferences()
        {
            ServiceResultArgs result = new ServiceResultArgs(false);

            try
            {
                // Try to get the list of Conferences for our user from the service.
                ConferenceDtosResultArgs argsResult = m_managementVirtualConferenceController.GetConferencesForUserEx(0, m_provider.Parameters.Connection.SymUserId, 1);

                TW("GetAllConferences: Templates (Type=1)");
                if (argsResult.Successful)
                {
                    TW("GetAllConferences received " + argsResult.Dtos.Length.ToString() +" Templates");
                    foreach (Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO dtoConference in argsResult.Dtos)
                    {
                        // Existing templates are updated in place from the DTO and new ones are
                        // created and added, so a reload keeps the same objects that other code
                        // may hold.
                        Conference conference = GetConferenceById(dtoConference.id, false, false, false);
                        if (conference == null)
                        {
                            conference = new Conference(this, dtoConference);
                            AddTemplate(conference);
                            TW("GetAllConferences AddTemplate: " + conference.ToString());
                        }
                        else
                        {
                            conference.UpdateFromVccDto(dtoConference, true);
                            TW("GetAllConferences UpdateFromVccDto: " + dtoConference.ToString());
                        }
                    }

                    // Requested only after the template request succeeded.
                    argsResult = m_managementVirtualConferenceController.GetConferencesForUserEx(0, m_provider.Parameters.Connection.SymUserId, 2);

                    TW("GetAllConferences: Preactives (Type=2)");
                    if (argsResult.Successful)
                    {
                        TW("GetAllConferences received " + argsResult.Dtos.Length.ToString() + " Preactives");
                        foreach (Siemens.Symphonia.Services.VirtualConferenceControllerWebService.VirtualConferenceDTO dtoConference in argsResult.Dtos)
                        {
                            // An active conference already known locally is updated; otherwise a
                            // new object is created from the DTO.
                            Conference conference = GetConferenceById(dtoConference.id, true, false, false);
                            if (conference == null)
                            {
                                conference = new Conference(this, dtoConference);
                            }
                            else
                            {
                                conference.UpdateFromVccDto(dtoConference, true);
                                TW("GetAllConferences UpdateFromVccDto: " + dtoConference.ToString());
                            }

                            //if the template already exists - reset the active flag
                            Conference conference2 = GetConferenceById(dtoConference.id, false, true, false);
                            // The template is looked up with server fallback. When the active
                            // conference is flagged active, the template gets the same flag.
                            if (conference2 != null)
                            {
                                if(conference != null)
                                {
                                    if(conference.Active)
                                     {
                                         conference2.SetActive(conference.Active);
                                        TW("GetAllConferences SetActive template: " + conference2.ToString());
                                    }
                                }
                            }
                            else
                            {
                                TW("GetAllConferences Template not found!");
                            }

                            // Added in both branches, including the one where the conference was
                            // already found in the active list.
                            AddConference(conference);
                            TW("GetAllConferences AddConference: " + conference.ToString());
                        }                        
                        
                        result.ChangeTo(true);
                        return result;
                    }
                }

                result.ChangeTo(argsResult.Exception);
            }
            catch (Exception ex)
            {
                Failure.DoDevelopmentRequest(ex);
                result.ChangeTo(ex);
            }

            return result;
        }

        #endregion
        #region EventBroker event handling

		/// <summary>
		/// Routes an event by the runtime type of its DTO to exactly one handler; the first
		/// matching cast wins and returns. Exceptions from any handler are caught here and
		/// reported, so they do not reach the event broker.
		/// </summary>
		private void EventBroker__ConferenceEvent(object sender, EventBrokerEventArgs e)
		{
			try
			{
				V2ConferenceCreatedEvent ebdtoV2Conference = e.EventDto as V2ConferenceCreatedEvent;
				if (ebdtoV2Conference != null)
				{
					EventBroker_ConferenceCreated(ebdtoV2Conference.virtualConferenceDTO);
					return;
				}
				V2ConferenceUpdatedEvent ebdtoV2UpdatedConference = e.EventDto as V2ConferenceUpdatedEvent;
				if (ebdtoV2UpdatedConference != null)
				{
					EventBroker_ConferenceUpdated(ebdtoV2UpdatedConference);
					return;
				}
				V2ConferenceDeletedEvent ebdtoV2ConferenceDeleted = e.EventDto as V2ConferenceDeletedEvent;
				if (ebdtoV2ConferenceDeleted != null)
				{
					EventBroker_ConferenceDeleted(ebdtoV2ConferenceDeleted);
					return;
				}
				V2ConferenceStartedEvent ebdtoV2ConferenceStarted = e.EventDto as V2ConferenceStartedEvent;
				if (ebdtoV2ConferenceStarted != null)
				{
					EventBroker_ConferenceStarted(ebdtoV2ConferenceStarted);
					return;
				}
				V2ConferenceStoppedEvent ebdtoV2ConferenceStopped = e.EventDto as V2ConferenceStoppedEvent;
				if (ebdtoV2ConferenceStopped != null)
				{
					EventBroker_ConferenceStopped(ebdtoV2ConferenceStopped);
					return;
				}
				V2ConferenceLockedEvent ebdtoV2ConferenceLocked = e.EventDto as V2ConferenceLockedEvent;
				if (ebdtoV2ConferenceLocked != null)
				{
					EventBroker_ConferenceLocked(ebdtoV2ConferenceLocked);
					return;
				}
				V2ConferenceUnlockedEvent ebdtoV2ConferenceUnlocked = e.EventDto as V2ConferenceUnlockedEvent;
				if (ebdtoV2ConferenceUnlocked != null)
				{
					EventBroker_ConferenceUnlocked(ebdtoV2ConferenceUnlocked);
					return;
				}
				V2ConferenceMutedEvent ebdtoV2ConferenceMuted = e.EventDto as V2ConferenceMutedEvent;
				if (ebdtoV2ConferenceMuted != null)
				{
					EventBroker_ConferenceMuted(ebdtoV2ConferenceMuted);
					return;
				}
				V2ConferenceUnmutedEvent ebdtoV2ConferenceUnmuted = e.EventDto as V2ConferenceUnmutedEvent;
				if (ebdtoV2ConferenceUnmuted != null)
				{
					EventBroker_ConferenceUnmuted(ebdtoV2ConferenceUnmuted);
					return;
				}
				V2UserAddedEvent ebdtoV2UserAdded = e.EventDto as V2UserAddedEvent;
				if (ebdtoV2UserAdded != null)
				{
					EventBroker_UserAdded(ebdtoV2UserAdded);
					return;
				}
				V2UserUpdatedEvent ebdtoV2UserUpdated = e.EventDto as V2UserUpdatedEvent;
				if (ebdtoV2UserUpdated != null)
				{
					EventBroker_UserUpdated(ebdtoV2UserUpdated);
					return;
				}
				V2UserDeletedEvent ebdtoV2UserDeleted = e.EventDto as V2UserDeletedEvent;
				if (ebdtoV2UserDeleted != null)
				{
					EventBroker_UserDeleted(ebdtoV2UserDeleted);
					return;
				}
				V2UserConnectingEvent ebdtoV2UserConnecting = e.EventDto as V2UserConnectingEvent;
				if (ebdtoV2UserConnecting != null)
				{
					EventBroker_UserConnecting(ebdtoV2UserConnecting);
					return;
				}
				V2UserJoinedEvent ebdtoV2UserJoined = e.EventDto as V2UserJoinedEvent;
				if (ebdtoV2UserJoined != null)
				{
					EventBroker_UserJoined(ebdtoV2UserJoined);
					return;
				}
				V2UserDisconnectedEvent ebdtoV2UserDisconnected = e.EventDto as V2UserDisconnectedEvent;
				if (ebdtoV2UserDisconnected != null)
				{
					EventBroker_UserDisconnected(ebdtoV2UserDisconnected);
					return;
				}
				V2UserMutedEvent ebdtoV2UserMuted = e.EventDto as V2UserMutedEvent;
				if (ebdtoV2UserMuted != null)
				{
					EventBroker_UserMuted(ebdtoV2UserMuted);
					return;
				}
				V2UserUnMutedEvent ebdtoV2UserUnmuted = e.EventDto as V2UserUnMutedEvent;
				if (ebdtoV2UserUnmuted != null)
				{
					EventBroker_UserUnmuted(ebdtoV2UserUnmuted);
					return;
				}
                V2ConferenceInitiatorCannotJoinEvent ebdtoV2ConferenceInitiatorCannotJoin = e.EventDto as V2ConferenceInitiatorCannotJoinEvent;
                if (ebdtoV2ConferenceInitiatorCannotJoin != null)
				{
                    EventBroker_ConferenceInitiatorCannotJoin(ebdtoV2ConferenceInitiatorCannotJoin);
					return;
				}
				V2ConferenceStoppedInitiatorCantJoinEvent ebdtoV2ConferenceStoppedInitiatorCantJoin = e.EventDto as V2ConferenceStoppedInitiatorCantJoinEvent;
				if (ebdtoV2ConferenceStoppedInitiatorCantJoin != null)
				{
					EventBroker_ConferenceStoppedInitiatorCantJoin(ebdtoV2ConferenceStoppedInitiatorCantJoin);
					return;
				}
				V2UserCantBeReachedEvent ebdtoV2UserCantBeReached = e.EventDto as V2UserCantBeReachedEvent;
				if (ebdtoV2UserCantBeReached != null)
				{
					EventBroker_UserCantBeReached(ebdtoV2UserCantBeReached);
					return;
				}
				V2UserRejectedAcceptRejectEvent ebdtoV2UserRejectedAcceptReject = e.EventDto as V2UserRejectedAcceptRejectEvent;
				if (ebdtoV2UserRejectedAcceptReject != null)
				{
					EventBroker_UserRejectedAcceptReject(ebdtoV2UserRejectedAcceptReject);
					return;
				}
				V2UserTimedOutOnAcceptRejectEvent ebdtoV2UserTimedOutOnAcceptReject = e.EventDto as V2UserTimedOutOnAcceptRejectEvent;
				if (ebdtoV2UserTimedOutOnAcceptReject != null)
				{
					EventBroker_UserTimedOutOnAcceptReject(ebdtoV2UserTimedOutOnAcceptReject);
					return;
				}
				V2WebConferenceScheduledEvent ebdtoV2WebConferenceScheduled = e.EventDto as V2WebConferenceScheduledEvent;
				if (ebdtoV2WebConferenceScheduled != null)
				{
					EventBroker_WebConferenceScheduled(ebdtoV2WebConferenceScheduled);
					return;
				}
				V2VoiceConferenceUpdatedEvent ebdtoV2VoiceConferenceUpdated = e.EventDto as V2VoiceConferenceUpdatedEvent;
				if (ebdtoV2VoiceConferenceUpdated != null)
				{
					EventBroker_VoiceConferenceUpdated(ebdtoV2VoiceConferenceUpdated);
					return;
				}
				V2WebConferenceDeletedEvent ebdtoV2WebConferenceDeleted = e.EventDto as V2WebConferenceDeletedEvent;
				if (ebdtoV2WebConferenceDeleted != null)
				{
					EventBroker_WebConferenceDeleted(ebdtoV2WebConferenceDeleted);
					return;
				}
				V2WebConferenceUpdatedEvent ebdtoV2WebConferenceUpdated = e.EventDto as V2WebConferenceUpdatedEvent;
				if (ebdtoV2WebConferenceUpdated != null)
				{
					EventBroker_WebConferenceUpdated(ebdtoV2WebConferenceUpdated);
					return;
				}
				V2WebConferenceFailedEvent ebdtoV2WebConferenceFailed = e.EventDto as V2WebConferenceFailedEvent;
				if (ebdtoV2WebConferenceFailed != null)
				{
					EventBroker_WebConferenceFailed(ebdtoV2WebConferenceFailed);
					return;
				}
			    V2UserSpeakingEvent ebdtoV2UserSpeaking = e.EventDto as V2UserSpeakingEvent;
			    if (ebdtoV2UserSpeaking != null)
			    {
                    EventBroker_UserSpeaking(ebdtoV2UserSpeaking);
			        return;
			    }


				// Reached only when no known event type matched; the DTO's type name is reported.
				Failure.DoDevelopmentRequest("Unknown event from eventbroker: " + e.EventDto.GetType().ToString());
			}
			catch (Exception ex)
			{
				Failure.DoDevelopmentRequest(ex);
			}
		}

		/// <summary>
		/// Handles a new conference by checking the template list first, locally and then on the
		/// server, where a fetched template is also added. Ad-hoc conferences are activated at once
		/// and their timer started. When the DTO is active, the same object also joins the active
		/// list if absent, and a pending ad-hoc web start becomes AutostartWebPart.
		/// </summary>
		private void EventBroker_ConferenceCreated(Siemens.Symphonia.Services.EventBrokerWebService.VirtualConferenceDTO ebdtoConference)
		{
			bool bActive = ebdtoConference.conferenceAttribute.vccType == (Int32)VirtualConferenceControllerManagement.ConferenceTypes.ACTIVE;

			TWE("EventBroker_ConferenceCreated", "ebdtoConference.Id = '" + ebdtoConference.id + "' - Type = " + (bActive ? "Active" : "Template"));

			// A template that is already known is updated from the event instead of being fetched
			// again.
			Conference conference = GetConferenceById(ebdtoConference.id, false, false, true);
			if (conference == null)
			{
				conference = GetConferenceById(ebdtoConference.id, false, true, true);
			}
			else
			{
				TW("ConferenceCreated: is already in the templates, so update only");
				conference.UpdateFromEventBrokerDto(ebdtoConference);
			}

			// Applies to a conference found in either branch, including one just fetched.
			if (conference != null && conference.Adhoc == true)
			{
				conference.SetActive(true);
				conference.StartAdhocConferenceCreatedTimer();
			}


			// This way one Conference instance can appear both as a template and as an active
			// conference.
			if (bActive && conference != null)
			{
				if (GetConferenceById(ebdtoConference.id, true, false, true) == null)
				{
					AddConference(conference);
					TW("ConferenceCreated: added Conference " + conference.ToString());

					if (m_listStartedAdHocWebConferences.Contains(conference.Id))
					{
						conference.AutostartWebPart = true;
						m_listStartedAdHocWebConferences.Remove(conference.Id);
					}
				}
			}

			TWL("EventBroker_ConferenceCreated");
		}

		/// <summary>
		/// Looks the id up in the list that matches the DTO's type. A miss fetches it from the
		/// server, which also adds it, and for an active conference the template is fetched too if
		/// absent. A hit is updated from the event DTO.
		/// </summary>
		private void EventBroker_ConferenceUpdated(V2ConferenceUpdatedEvent ebdtoConference)
		{
			bool bActive = ebdtoConference.virtualConferenceDTO.conferenceAttribute.vccType == (Int32)VirtualConferenceControllerManagement.ConferenceTypes.ACTIVE;

			TWE("EventBroker_ConferenceUpdated", "ebdtoConference.Id = '" + ebdtoConference.virtualConferenceDTO.id + "' - Type = " + (bActive ? "Active" : "Template"));
			Conference conference = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, bActive, false, true);
			if (conference == null)
			{
				conference = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, bActive, true, false);
				if(conference!=null)
				{
					if(bActive)
					{
						// Called for its side effect: a template fetched from the server is added
						// to the template list. The return value only feeds a trace.
						Conference conference2 = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, false, true, false);
						if (conference2 == null)
						{
							TW("ConferenceUpdated: Template was not found");
						}
					}
					
				}
			}
			else
			{
				TW("ConferenceUpdated: is already in ODC, so update only");
				conference.UpdateFromEventBrokerDto(ebdtoConference.virtualConferenceDTO);
			}
			TWL("EventBroker_ConferenceUpdated");
		}

		/// <summary>
		/// An active deletion removes the active conference. For either type, the template with
		/// that id is then removed; only the local lists are touched.
		/// </summary>
		private void EventBroker_ConferenceDeleted(V2ConferenceDeletedEvent ebdtoConference)
		{
			bool bActive = ebdtoConference.vccType == (Int32)VirtualConferenceControllerManagement.ConferenceTypes.ACTIVE;

			Conference conference = null;
			TWE("EventBroker_ConferenceDeleted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - Type = " + (bActive ? "Active" : "Template"));
			if(bActive)
			{
				conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
				if(conference != null)
				{
					RemoveConference(conference);
				}
			}
			//this is for the templates - here we need to remove the template everytime
			conference = GetConferenceById(ebdtoConference.conferenceID, false, false, false);
			if(conference != null)
			{
				RemoveTemplate(conference);
			}

			TWL("EventBroker_ConferenceDeleted");
		}

		/// <summary>
		/// Finds the active conference, fetching it if needed, and applies any pending ad-hoc web
		/// start. It then marks the active copy and the template connected with the event's start
		/// time and checks whether the web part should be joined.
		/// </summary>
		private void EventBroker_ConferenceStarted(V2ConferenceStartedEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceStarted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				conference = GetConferenceById(ebdtoConference.conferenceID, true, true, false);
				if (conference == null)
				{
					TW("ConferenceStarted: Conference was not found");
					return;
				}
			}
            // Consumes the pending ad-hoc entry, so this start joins the web part at most once
            // through the list.
            if (m_listStartedAdHocWebConferences.Contains(conference.Id))
            {
                conference.AutostartWebPart = true;
                m_listStartedAdHocWebConferences.Remove(conference.Id);
            }

			conference.SetActive(false);
			conference.SetStateConnected(ebdtoConference.startTime);

			Conference cTemplate = GetConferenceById(ebdtoConference.conferenceID, false, false, false);
			if (cTemplate != null)
			{
				cTemplate.SetStateConnected(ebdtoConference.startTime);
			}

            // Runs after the flags are set, so a pending ad-hoc entry leads to JoinWeb within the
            // same event.
            CheckToStartWebPart(conference);

			TWL("EventBroker_ConferenceStarted");
		}

        /// <summary>
        /// Joins the web part when the conference or its local template has AutostartWebPart set,
        /// then clears the flag on both so a later call does not join again. For example,
        /// conference false and template true give one JoinWeb and leave both flags false.
        /// </summary>
        private void CheckToStartWebPart(Conference conference)
        {
            bool startAutoWebPart = conference.AutostartWebPart;
            TWL("EventBroker_CheckToStartWebPart");
            Conference cTemplate = GetConferenceById(conference.Id, false, false, false);
            if (cTemplate != null)
            {
                startAutoWebPart = startAutoWebPart || cTemplate.AutostartWebPart;
            }
            if (startAutoWebPart)
            {
                conference.JoinWeb();
                conference.AutostartWebPart = false;
                if (cTemplate != null)
                {
                    cTemplate.AutostartWebPart = false;
                }
            }
            TWL("EventBroker_CheckToStartWebPart");
        }

		/// <summary>
		/// Delegates to ConferenceStopped, which also updates the template and may discard a
		/// temporary conference.
		/// </summary>
		private void EventBroker_ConferenceStopped(V2ConferenceStoppedEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceStopped", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");
			ConferenceStopped(ebdtoConference.conferenceID);
			TWL("EventBroker_ConferenceStopped");
		}

		/// <summary>
		/// Affects only local active conferences. While the conference is locked, joinability is
		/// set to AmIModerator, so only a moderator stays able to join.
		/// </summary>
		private void EventBroker_ConferenceLocked(V2ConferenceLockedEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceLocked", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference != null)
			{
				conference.Locked = true;
				conference.SetJoinable(conference.AmIModerator);
			}
			else
			{
				TW("ConferenceLocked: Conference was not found");
			}
			TWL("EventBroker_ConferenceLocked");
		}

		/// <summary>
		/// Unlocking makes the conference joinable for everyone again.
		/// </summary>
		private void EventBroker_ConferenceUnlocked(V2ConferenceUnlockedEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceUnlocked", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference != null)
			{
				conference.Locked = false;
				conference.SetJoinable(true);
			}
			else
			{
				TW("ConferenceUnlocked: Conference was not found");
			}
			TWL("EventBroker_ConferenceUnlocked");
		}

		/// <summary>
		/// Sets the conference-wide mute flag on the local active conference; the unmuted handler
		/// below clears it.
		/// </summary>
		private void EventBroker_ConferenceMuted(V2ConferenceMutedEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceMuted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference != null)
			{
                conference.SetMuted(true);
			}
			else
			{
				TW("ConferenceMuted: Conference was not found");
			}
			TWL("EventBroker_ConferenceMuted");
		}

		private void EventBroker_ConferenceUnmuted(V2ConferenceUnmutedEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceUnmuted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference != null)
			{
                conference.SetMuted(false);
			}
			else
			{
				TW("ConferenceUnmuted: Conference was not found");
			}
			TWL("EventBroker_ConferenceUnmuted");
		}

		/// <summary>
		/// Looks in the active list with server fallback, then adds or updates the event's member
		/// there.
		/// </summary>
		private void EventBroker_UserAdded(V2UserAddedEvent ebdtoConference)
		{
			TWE("EventBroker_UserAdded", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, true, false);
			if (conference != null)
			{
				conference.UpdateMember(ebdtoConference.conferenceUser, true);
			}
			else
			{
				TW("UserAdded: Template was not found");
			}
			TWL("EventBroker_UserAdded");
		}

		/// <summary>
		/// Works on the template only, from the local list. Member changes apply only while the
		/// template is not active, and unknown ids are ignored.
		/// </summary>
		private void EventBroker_UserUpdated(V2UserUpdatedEvent ebdtoConference)
		{
			TWE("EventBroker_UserUpdated", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, false, false, false);
			if (conference == null)
			{
				return;
			}
			if (conference.Active == false)
			{
				TW("EventBroker_UserUpdated: Update Members" + conference.ToString());
				conference.UpdateMember(ebdtoConference.conferenceUser, false);
			}
			TWL("EventBroker_UserUpdated");
		}

		/// <summary>
		/// Requires the local template. If the removed user is the local user, the template and any
		/// active conference with that id are removed altogether; otherwise only that member is
		/// removed from both.
		/// </summary>
		private void EventBroker_UserDeleted(V2UserDeletedEvent ebdtoConference)
		{
			TWE("EventBroker_UserDeleted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUserID + "'");
			Conference cTemplate = GetConferenceById(ebdtoConference.conferenceID, false, false, false);
			if(cTemplate != null)
			{
				if (ebdtoConference.conferenceUserID == m_provider.Parameters.Connection.SymUserId)
				{
					RemoveTemplate(cTemplate);
				}
				else
				{
					cTemplate.RemoveMember(ebdtoConference.conferenceUserID);
				}

				Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
				if (conference != null)
				{
					if (ebdtoConference.conferenceUserID == m_provider.Parameters.Connection.SymUserId)
					{
						RemoveConference(conference);
					}
					else
					{
						conference.RemoveMember(ebdtoConference.conferenceUserID);
					}
				}
			}
			else
			{
				TW("UserDeleted: Template was not found");
			}
			TWL("EventBroker_UserDeleted");
		}

		/// <summary>
		/// Marks the member CONNECTING in the active conference, fetching it and its template if
		/// needed. For the local user, it also decides whether the conference enters the connection
		/// manager.
		/// </summary>
		private void EventBroker_UserConnecting(V2UserConnectingEvent ebdtoConference)
		{
			TWE("EventBroker_UserConnecting", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			//try to find it as active conference
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, true, false);
			if (conference == null)
			{
				TW("UserConnecting: Conference was not found");
			}
			else
			{
				Boolean bAddToConnectionManger = false;

				Conference cTemplate = GetConferenceById(ebdtoConference.conferenceID, false, true, false);
				if (cTemplate == null)
				{
					TW("UserConnecting: Template was not found");
				}

				conference.UpdateMember(ebdtoConference.conferenceUser, true);
				conference.SetMemberState(ebdtoConference.conferenceUser.userId, Member.MemberStates.CONNECTING);

				// For the local user, the decision uses the local template. An ad-hoc template
				// with another creator adds the conference. A template with Initiator set only
				// clears that flag and does not add it. Every other case, including no local
				// template, adds it.
				if (ebdtoConference.conferenceUser.userId == m_provider.Parameters.Connection.SymUserId)
				{
					Conference currentConference = GetConferenceById(ebdtoConference.conferenceID, false, false, false);
					if (currentConference != null && currentConference.Adhoc)
					{
                        // Compares the creator contact's SymUserId custom field with the local id,
                        // so an ad-hoc conference created by the local user is not added here.
                        if (conference.Creator.Contact.CustomFields["SymUserId"] != m_provider.Parameters.Connection.SymUserId)
						{
							bAddToConnectionManger = true;
						}
					}
					else if (currentConference != null && currentConference.Initiator == true)
					{
						currentConference.Initiator = false;
					}
					else
					{
						bAddToConnectionManger = true;
					}
				}

				if (bAddToConnectionManger)
				{
					ConnectionManager.Add(conference);
				}
			}

			TWL("EventBroker_UserConnecting");
		}

		/// <summary>
		/// Fetches the template and the active conference with server fallback and marks both
		/// active. It then sets the member JOINED and, when the conference already has a web attend
		/// URL, checks whether the web part should start.
		/// </summary>
		private void EventBroker_UserJoined(V2UserJoinedEvent ebdtoConference)
		{
			TWE("EventBroker_UserJoined", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUserID + "' - DisplayName = '" + ebdtoConference.conferenceUserDTO.displayName + "' - CallOutAddress = '" + ebdtoConference.conferenceUserDTO.callOutAddress + "'");

			Conference cTemplate = GetConferenceById(ebdtoConference.conferenceID, false, true, false);
			if (cTemplate == null)
			{
				TW("UserJoined: Template was not found");
			}

			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, true, false);
			if (conference == null)
			{
				TW("UserJoined: Conference was not found");
			}
			else
			{
				if (cTemplate != null && cTemplate.Active == false)
				{
					cTemplate.SetActive(true);
				}

				if (conference.Active == false)
				{
					conference.SetActive(true);
				}
				conference.UpdateMember(ebdtoConference.conferenceUserDTO, true);
				conference.SetMemberState(ebdtoConference.conferenceUserID, Member.MemberStates.JOINED);

				// Without an attend URL, joining is left to updateWebConferenceUrl, which joins
				// once a URL arrives and AutostartWebPart is set.
				if (!String.IsNullOrEmpty(conference.WebProviderAttendURL))
				{
					CheckToStartWebPart(conference);
				}
			}

			TWL("EventBroker_UserJoined");
		}

		/// <summary>
		/// Any user's disconnect removes the active conference from the connection manager and sets
		/// that member NOT_JOINED. The local user's disconnect may also discard a temporary
		/// conference.
		/// </summary>
		private void EventBroker_UserDisconnected(V2UserDisconnectedEvent ebdtoConference)
		{
			TWE("EventBroker_UserDisconnected", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUserID + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("UserDisconnected: Conference was not found");
				TWL("EventBroker_UserDisconnected");
				return;
			}
			ConnectionManager.Remove(conference);
			conference.SetMemberState(ebdtoConference.conferenceUserID, Member.MemberStates.NOT_JOINED);

			if (ebdtoConference.conferenceUserID == m_provider.Parameters.Connection.SymUserId)
			{
				TryRemoveTemporaryConference(conference);
			}
			TWL("EventBroker_UserDisconnected");
		}

		/// <summary>
		/// Removes the active conference and its template when the local user is not a contact
		/// member of the template. For example, a template with members u2 and u3 seen by local
		/// user u1 is removed, while one that lists u1 is kept.
		/// </summary>
		private void TryRemoveTemporaryConference(Conference conference)
		{
			TWE("TryRemoveTemporaryConference", conference.ToString());

			Conference template = GetConferenceById(conference.Id, false, true, false);
			if (template == null)
			{
				TW("UserDisconnected: Template was not found");
				TWL("TryRemoveTemporaryConference");
				return;
			}

			TW("UserDisconnected: check template for user '" + m_provider.Parameters.Connection.SymUserId + "'");
			bool bLocalUserAvailableInTemplate = false;
			// Stops at the first contact member whose SymUserId matches the local id.
			foreach (ContactMember member in template.ContactMembersManager.Items)
			{
				if (member.SymUserId == m_provider.Parameters.Connection.SymUserId)
				{
					bLocalUserAvailableInTemplate = true;
					break;
				}
			}

			if (bLocalUserAvailableInTemplate == false)
			{
				TW("UserDisconnected: user not found in the template, so remove complete conference");
				if(conference.Active == true)
				{
					conference.SetActive(false);
				}
				RemoveConference(conference);
				RemoveTemplate(template);
			}


			TWL("TryRemoveTemporaryConference");
		}

		/// <summary>
		/// Finds the member in the local active conference, sets its status text from
		/// GetMemberProblemStatusText and marks it FAILED. The rejected and timed-out handlers
		/// below follow the same steps, each passing its own code.
		/// </summary>
		private void EventBroker_UserCantBeReached(V2UserCantBeReachedEvent ebdtoConference)
		{
			TWE("EventBroker_UserCantBeReached", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("UserCantBeReached: Conference was not found");
				TWL("EventBroker_UserCantBeReached");
				return;
			}
			conference.SetMemberStatusDescriptionText(ebdtoConference.conferenceUser.userId, conference.GetMemberProblemStatusText(5));
			conference.SetMemberState(ebdtoConference.conferenceUser.userId, Member.MemberStates.FAILED);
			TWL("EventBroker_UserCantBeReached");
		}

		/// <summary>
		/// A member muted by itself, where mutedBy equals its user id, becomes MUTED_SELF;
		/// otherwise it becomes MUTED_BY_MODERATOR.
		/// </summary>
		private void EventBroker_UserMuted(V2UserMutedEvent ebdtoConference)
		{
			TWE("EventBroker_UserMuted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("UserMuted: Conference was not found");
				TWL("EventBroker_UserMuted");
				return;
			}
			if (ebdtoConference.conferenceUser.mutedBy == ebdtoConference.conferenceUser.userId)
			{
				conference.SetMemberState(ebdtoConference.conferenceUser.userId, Member.MemberStates.MUTED_SELF);
			}
			else
			{
				conference.SetMemberState(ebdtoConference.conferenceUser.userId, Member.MemberStates.MUTED_BY_MODERATOR);
			}

			TWL("EventBroker_UserMuted");
		}

		/// <summary>
		/// Unmuting always returns the member to JOINED, whatever state it had before.
		/// </summary>
		private void EventBroker_UserUnmuted(V2UserUnMutedEvent ebdtoConference)
		{
			TWE("EventBroker_UserUnmuted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("UserUnmuted: Conference was not found");
				TWL("EventBroker_UserUnmuted");
				return;
			}
			conference.SetMemberState(ebdtoConference.conferenceUser.userId, Member.MemberStates.JOINED);
			TWL("EventBroker_UserUnmuted");
		}

		private void EventBroker_UserRejectedAcceptReject(V2UserRejectedAcceptRejectEvent ebdtoConference)
		{
			TWE("EventBroker_UserRejectedAcceptReject", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("UserRejectedAcceptReject: Conference was not found");
				TWL("EventBroker_UserRejectedAcceptReject");
				return;
			}
			conference.SetMemberStatusDescriptionText(ebdtoConference.conferenceUser.userId, conference.GetMemberProblemStatusText(6));
			conference.SetMemberState(ebdtoConference.conferenceUser.userId, Member.MemberStates.FAILED);
			TWL("EventBroker_UserRejectedAcceptReject");
		}

		private void EventBroker_UserTimedOutOnAcceptReject(V2UserTimedOutOnAcceptRejectEvent ebdtoConference)
		{
			TWE("EventBroker_UserTimedOutOnAcceptReject", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("UserTimedOutOnAcceptReject: Conference was not found");
				TWL("EventBroker_UserTimedOutOnAcceptReject");
				return;
			}

			conference.SetMemberStatusDescriptionText(ebdtoConference.conferenceUser.userId, conference.GetMemberProblemStatusText(7));
			conference.SetMemberState(ebdtoConference.conferenceUser.userId, Member.MemberStates.FAILED);
			TWL("EventBroker_UserTimedOutOnAcceptReject");
		}

		/// <summary>
		/// Posts a FAILED user item that names the initiator; an empty display name falls back to
		/// the user id.
		/// </summary>
		private void EventBroker_ConferenceInitiatorCannotJoin(V2ConferenceInitiatorCannotJoinEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceInitiatorCannotJoin", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "' - UserId = '" + ebdtoConference.conferenceUser.userId + "' - DisplayName = '" + ebdtoConference.conferenceUser.displayName + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("ConferenceInitiatorCannotJoin: Conference was not found");
				TWL("EventBroker_ConferenceInitiatorCannotJoin");
				return;
			}

			String sDisplayName = ebdtoConference.conferenceUser.displayName;
			if (String.IsNullOrEmpty(sDisplayName))
			{
				sDisplayName = ebdtoConference.conferenceUser.userId;
			}

			m_provider.AddUserItem(UserInfoItem.InfoStates.FAILED, MSGBOX_CONFERENCE_SERVICE, String.Format(SERVER_ERROR_INITIATOR_CANNOT_JOIN, sDisplayName, conference.Title));
			TWL("EventBroker_ConferenceInitiatorCannotJoin");
		}

		/// <summary>
		/// The conference is fetched before ConferenceStopped removes it, so its title is still
		/// available for the message.
		/// </summary>
		private void EventBroker_ConferenceStoppedInitiatorCantJoin(V2ConferenceStoppedInitiatorCantJoinEvent ebdtoConference)
		{
			TWE("EventBroker_ConferenceStoppedInitiatorCantJoin", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");
			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("ConferenceStoppedInitiatorCantJoin: Conference was not found");
				TWL("EventBroker_ConferenceStoppedInitiatorCantJoin");
				return;
			}
			ConferenceStopped(ebdtoConference.conferenceID);
			m_provider.AddUserItem(UserInfoItem.InfoStates.FAILED, MSGBOX_CONFERENCE_SERVICE, String.Format(SERVER_ERROR_INITIATOR_CANNOT_JOIN_1, conference.Title));
			TWL("EventBroker_ConferenceStoppedInitiatorCantJoin");
		}

		/// <summary>
		/// Looks for the active conference with server fallback, otherwise the template.
		/// updateWebConferenceUrl then applies the DTO, provider and URL, and a missing URL is only
		/// traced.
		/// </summary>
		private void EventBroker_WebConferenceScheduled(V2WebConferenceScheduledEvent ebdtoConference)
		{
			TWE("EventBroker_WebConferenceScheduled");

			Conference conference = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, true, true, false);
			if (conference == null)
			{
				TW("WebConferenceScheduled: Conference was not found");
				conference = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, false, true, false);
				if (conference == null)
				{
					TW("WebConferenceScheduled: Template was not found");

				}
			}
			else
			{
				Conference cTemplate = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, false, true, false);
				if (cTemplate == null)
				{
					TW("WebConferenceScheduled: Template was not found");
				}
			}

			if (conference != null)
			{
				TW("ebdtoConference.virtualConferenceDTO.id = '" + ebdtoConference.virtualConferenceDTO.id + "'");

				if (!updateWebConferenceUrl(conference, ebdtoConference.virtualConferenceDTO))
				{
					TW(WEBCONF_NOT_POSSIBLE);
				}
			}

			TWL("EventBroker_WebConferenceScheduled");
		}

		/// <summary>
		/// Only traces; no conference state is changed.
		/// </summary>
		private void EventBroker_VoiceConferenceUpdated(V2VoiceConferenceUpdatedEvent ebdtoConference)
		{
			TWE("EventBroker_VoiceConferenceUpdated", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");

			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
			if (conference == null)
			{
				TW("VoiceConferenceUpdated: Conference was not found");
				TWL("EventBroker_VoiceConferenceUpdated");
				return;
			}

			TW("ConferenceService VCC Event - no implementation for this event - V2VoiceConferenceUpdatedEvent");

			TWL("EventBroker_VoiceConferenceUpdated");
		}

		/// <summary>
		/// Clears the attend URL on the active conference, or on the local template if no active
		/// one is found. This template fallback does not contact the server.
		/// </summary>
		private void EventBroker_WebConferenceDeleted(V2WebConferenceDeletedEvent ebdtoConference)
		{
			TWE("EventBroker_WebConferenceDeleted", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");

			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, true, false);
			if (conference == null)
			{
				TW("WebConferenceDeleted: Conference was not found");
				conference = GetConferenceById(ebdtoConference.conferenceID, false, false, false);
				if (conference == null)
				{
					TW("WebConferenceDeleted: Template was not found - ignore event");
				}
			}
			else
			{
				Conference cTemplate = GetConferenceById(ebdtoConference.conferenceID, false, true, false);
				if (cTemplate == null)
				{
					TW("WebConferenceDeleted: Template was not found");
				}
			}

			if (conference != null)
			{
				conference.ChangeWebProviderAttendURLRequest(null);

			}

			TWL("EventBroker_WebConferenceDeleted");
		}

		private void EventBroker_WebConferenceUpdated(V2WebConferenceUpdatedEvent ebdtoConference)
		{
			TWE("EventBroker_WebConferenceUpdated");

			Conference conference = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, true, true, false);
			if (conference == null)
			{
				TW("WebConferenceUpdated: Conference was not found");
				conference = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, false, true, false);
				if (conference == null)
				{
					TW("WebConferenceUpdated: Template was not found");
				}
			}
			else
			{
				Conference cTemplate = GetConferenceById(ebdtoConference.virtualConferenceDTO.id, false, true, false);
				if (cTemplate == null)
				{
					TW("WebConferenceUpdated: Template was not found");
				}
			}

			if (conference != null)
			{
				TW("ebdtoConference.virtualConferenceDTO.id = '" + ebdtoConference.virtualConferenceDTO.id + "'");

				updateWebConferenceUrl(conference, ebdtoConference.virtualConferenceDTO);
			}

			TWL("EventBroker_WebConferenceUpdated");
		}

		/// <summary>
		/// Uses the same lookup as the scheduled event. It clears the attend URL and posts an INFO
		/// user item with the conference title.
		/// </summary>
		private void EventBroker_WebConferenceFailed(V2WebConferenceFailedEvent ebdtoConference)
		{
			TWE("EventBroker_WebConferenceFailed", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'");

			Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, true, false);
			if (conference == null)
			{
				TW("WebConferenceFailed: Conference was not found");
				conference = GetConferenceById(ebdtoConference.conferenceID, false, true, false);
				if (conference == null)
				{
					TW("WebConferenceFailed: Template was not found");
				}
			}
			else
			{
				Conference cTemplate = GetConferenceById(ebdtoConference.conferenceID, false, true, false);
				if (cTemplate == null)
				{
					TW("WebConferenceFailed: Template was not found");
				}
			}

			if (conference != null)
			{
                conference.ChangeWebProviderAttendURLRequest(null);

				m_provider.AddUserItem(UserInfoItem.InfoStates.INFO, MSGBOX_CONFERENCE_SERVICE, String.Format(SERVER_MSG_WEB_CONFERENCE_FAILED1, conference.Title));
			}

			TWL("EventBroker_WebConferenceFailed");
		}
        /// <summary>
        /// Marks the speaking member in the local active conference, or in the local template if no
        /// active one exists. Contact and external members are scanned separately with the same
        /// rule.
        /// </summary>
        private void EventBroker_UserSpeaking(V2UserSpeakingEvent ebdtoConference)
        {
            TWE("EventBroker_UserSpeaking", "ebdtoConference.Id = '" + ebdtoConference.conferenceID + "'; ebdtoConference.UserId = '" + ebdtoConference.conferenceUserID + "'");

            // Get local/server conference
            Conference conference = GetConferenceById(ebdtoConference.conferenceID, true, false, false);
            // Get template/business conference if local/server conference not found.
            if (conference == null)
            {
                conference = GetConferenceById(ebdtoConference.conferenceID, false, false, false);
            }
            if (conference == null)
            {
                TW("Conference was not found");
            }
            else
            {
                // The event's member becomes SPEAKING only if it is JOINED. Any member not
                // switched by that test and currently SPEAKING goes back to JOINED, so earlier
                // speakers are reset.
                foreach (ContactMember contactMember in conference.ContactMembersManager.Items)
                {
                    if (contactMember.SymUserId == ebdtoConference.conferenceUserID && contactMember.MemberState == Member.MemberStates.JOINED)
                    {
                        conference.SetMemberState(contactMember.SymUserId, Member.MemberStates.SPEAKING);
                    }
                    else if (contactMember.MemberState == Member.MemberStates.SPEAKING)
                    {
                        conference.SetMemberState(contactMember.SymUserId, Member.MemberStates.JOINED);
                    }
                }
                foreach (ExternalMember externalMember in conference.ExternalMembersManager.Items)
                {
                    if (externalMember.SymUserId == ebdtoConference.conferenceUserID && externalMember.MemberState == Member.MemberStates.JOINED)
                    {
                        conference.SetMemberState(externalMember.SymUserId, Member.MemberStates.SPEAKING);
                    }
                    else if (externalMember.MemberState == Member.MemberStates.SPEAKING)
                    {
                        conference.SetMemberState(externalMember.SymUserId, Member.MemberStates.JOINED);
                    }
                }
            }
            TWL("EventBroker_UserSpeaking");
        }

		#endregion

		/// <summary>
		/// Updates the conference from the DTO and picks a URL: the local user's own web conference
		/// URL first, otherwise the general one. Provider type, name and URL are applied only when
		/// the DTO's meeting service type belongs to a known connector. Returns whether any URL was
		/// found.
		/// </summary>
		private bool updateWebConferenceUrl(Conference conference, Siemens.Symphonia.Services.EventBrokerWebService.VirtualConferenceDTO virtualConferenceDTO)
		{
			bool bFound = false;
			string sUrl = "";
			TWE("updateWebConferenceUrl", conference.ToString());

			conference.UpdateFromEventBrokerDto(virtualConferenceDTO);

			foreach (Siemens.Symphonia.Services.EventBrokerWebService.ConferenceUserDTO dtoUser in virtualConferenceDTO.users)
			{
				if (dtoUser.userId == m_provider.Parameters.Connection.SymUserId && !String.IsNullOrEmpty(dtoUser.webConferenceURL))
				{
					sUrl = dtoUser.webConferenceURL;
					bFound = true;
					TW("updateWebConferenceUrl: user specific URL found");
					break;
				}
			}
			//if no URL for the local user is found, use the general URL parameter
			if (!bFound && !String.IsNullOrEmpty(virtualConferenceDTO.webConference.webConferenceUrl))
			{
				sUrl = virtualConferenceDTO.webConference.webConferenceUrl;
				bFound = true;
				TW("updateWebConferenceUrl: general URL found");
			}

			// Change URL logic only if the meetingSvcType is valid.
			if (m_listAllWebConferenceProviders.ContainsValue(virtualConferenceDTO.webConference.meetingSvcType))
			{
				// A type id that is not in the all map leaves provider and URL unchanged, even
				// though the DTO fields were applied above.
				TW("updateWebConferenceUrl: setting WebProviderType to '" + virtualConferenceDTO.webConference.meetingSvcType.ToString() + "'");
				conference.ChangeWebProviderTypeRequest(virtualConferenceDTO.webConference.meetingSvcType);
				
				String sWebProvider = "";
				// Reverse lookup by type id; if several names share that id, the last one
				// enumerated is used.
				foreach (KeyValuePair<string, Int32> entry in m_listAllWebConferenceProviders)
				{
					if (entry.Value == virtualConferenceDTO.webConference.meetingSvcType)
					{
						sWebProvider = entry.Key;
					}
				}
				TW("updateWebConferenceUrl: setting WebProvider to '" + sWebProvider + "'");
				conference.ChangeWebProviderRequest (sWebProvider);
				
				TW("updateWebConferenceUrl: setting URL to '" + sUrl + "'");
				conference.ChangeWebProviderAttendURLRequest(sUrl);
			}

			// Autostarting WebPart should be carried out independent of whether the MeetingSvcType is valid or not
			if (conference.AutostartWebPart && bFound)
			{
				TW("updateWebConferenceUrl: AutoStart Web Conference");
				conference.JoinWeb();
				conference.AutostartWebPart = false;
			}

			// When no URL was found, a pending AutostartWebPart stays set for a later event.
			TWL("updateWebConferenceUrl", bFound);
			return bFound;
		}

		/// <summary>
		/// Clears the template's active flag, then removes the active conference from the
		/// connection manager and the active list, may discard it as temporary, and stops its
		/// ad-hoc timer. Both lookups run before anything is removed.
		/// </summary>
		private void ConferenceStopped(string sConferenceID)
		{
			Conference conference = GetConferenceById(sConferenceID, true, false, false);
			Conference cTemplate = GetConferenceById(sConferenceID, false, false, false);
			if (cTemplate != null)
			{
                cTemplate.SetActive(false);
			}
			else
			{
				TW("ConferenceStopped: Template was not found");
			}

			if (conference != null)
			{
				ConnectionManager.Remove(conference);
				RemoveConference(conference);
				// Runs after the removal with the same object, and the template check inside may
				// also remove the template.
				TryRemoveTemporaryConference(conference);
				conference.RemoveAdHocTimer();
			}
			else
			{
				TW("ConferenceStopped: Conference was not found");
			}
		}

		/// <summary>
		/// Refuses with a message when there is no controller, when the conference is active, or
		/// when it is not this namespace's Conference. Otherwise the server is asked to delete it.
		/// This method itself leaves the local lists unchanged.
		/// </summary>
		public override ResultArgs DeleteConferenceRequest(Siemens.OptiClient.ConferenceService.Conference conference)
		{
			if(m_managementVirtualConferenceController == null)
			{
				return new ResultArgs("Server is not connected");
			}
			if (conference.Active == true)
			{
				return new ResultArgs("Conference can not be delete, because it is active.");
			}
			Conference currentConference = conference as Conference;
			if(currentConference == null)
			{
				return new ResultArgs("This conference is not supported");
			}
			return m_managementVirtualConferenceController.DeleteConferenceEx(currentConference.Id, (currentConference.Active == true) ? VirtualConferenceControllerManagement.ConferenceTypes.ACTIVE : VirtualConferenceControllerManagement.ConferenceTypes.TEMPLATE);
		}

		internal SharedServicesProvider Provider
		{
			get { return m_provider; }
		}

        /// <summary>
        /// Forwards to the base AddTemplate, so code elsewhere in the assembly can add templates.
        /// </summary>
        internal void AddTemplate(Conference conference)
        {
            base.AddTemplate(conference);
        }
        /// <summary>
        /// Applies the same checks and server deletion as DeleteConferenceRequest, here for
        /// templates.
        /// </summary>
        public override ResultArgs RemoveTemplateRequest(Siemens.OptiClient.ConferenceService.Conference conferenceTemplate)
        {
            if (m_managementVirtualConferenceController == null)
            {
                return new ResultArgs("Server is not connected");
            }
            if (conferenceTemplate.Active == true)
            {
                return new ResultArgs("Conference can not be delete, because it is active.");
            }
            Conference currentConference = conferenceTemplate as Conference;
            if (currentConference == null)
            {
                return new ResultArgs("This conference is not supported");
            }
            return m_managementVirtualConferenceController.DeleteConferenceEx(currentConference.Id, (currentConference.Active == true) ? VirtualConferenceControllerManagement.ConferenceTypes.ACTIVE : VirtualConferenceControllerManagement.ConferenceTypes.TEMPLATE);
        }

		#region Trace

		/// <summary>
		/// Writes the entry trace: Start gives "Start (E)", and with parameters p gives "Start (E)
		/// - p".
		/// </summary>
		private void TWE(string sName, string sParameters = null)
		{
			if (String.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}

		/// <summary>
		/// Writes the leave trace: a null return gives "X (L)", and a return of true gives "X (L) -
		/// Return = True".
		/// </summary>
		private void TWL(string sName, object oReturn = null)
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
		/// Writes under category SSCSV only when tracing is active; callers still build their
		/// message strings before calling.
		/// </summary>
		private void TW(string sText)
		{
			if (Trace.Active == false)
			{
				return;
			}
			Trace.WriteLine(sText, "SSCSV");
		}

		#endregion
    }

}

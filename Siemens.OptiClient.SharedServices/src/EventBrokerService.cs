/*
 * Manages a client session with a remote event broker over SOAP. InitializeEventBroker builds an
 * EventBrokerManagement and retries the connection with a randomized, capped back-off while the
 * provider asks to stay connected. It then opens a session and starts a timer that refreshes the
 * session before its lease runs out. Subscribe and SubscribeEx send the broker only the filter
 * values not yet registered, record each event class/filter pair with its subscription id, and
 * keep a per-class list of client handlers, which UnSubscribe edits locally. Status goes out
 * through one InfoItem and the IsConnected flag, and Stopp, run on the provider's Disconnected
 * event, ends the timer and the session.
 */
using System;
using System.Collections.Generic;
using Siemens.Symphonia.Services;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common;
using System.Timers;
using Siemens.Symphonia.Services.Exceptions;
using Siemens.OptiClient.Common.UserInfo;
using Siemens.Runtime;
using System.Runtime.Remoting;
using System.Web.Services.Protocols;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.OptiClient.Plugins;
using System.Threading;
using System.Linq;


namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// Service für die Ereignisverwaltung des SymphoniaClient
    /// </summary>
    public class EventBrokerService : Siemens.OptiClient.Plugins.Services.Service, IEventBrokerService
    {
        #region global variables

        #region language support  

        /// <summary>
        /// Static initializers run once, in textual order; the service name must stay above the
        /// fields that format it in, or string.Format would receive null and insert an empty name.
        /// </summary>
        private readonly static string l_sServicename = Siemens.Runtime.Lng.GetString("EventBrokerService", "ServiceName", "Eventbroker Service");
        private readonly static string l_sDisconnectText = string.Format(Siemens.Runtime.Lng.GetString("EventBrokerService", "DisconnectText.Text", "{0} is not connected"), l_sServicename);
        private readonly static string l_sDisconnectSolutionText = Siemens.Runtime.Lng.GetString("EventBrokerService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private readonly static string l_sUnableToInstanciate = Siemens.Runtime.Lng.GetString("EventBrokerService", "errormessageinstanciate.Text", "Unable to instanciate an EventBroker Session: The EventBroker service is unavailable.");
        private readonly static string l_sUnableToConnect = Siemens.Runtime.Lng.GetString("EventBrokerService", "errormessageconnect.Text", "Unable to connect to EventBroker service:");
        private readonly static string l_sUnableToConnectHelp = Siemens.Runtime.Lng.GetString("EventBrokerService", "errormessageconnecthelp.Text", "Please check the configuration parameters of the PridaLor Provider.");
        private readonly static string l_sSoapProblemCaption = Siemens.Runtime.Lng.GetString("EventBrokerService", "SoapProblemCaption.Text", "PridaLor Provider - SOAP error");
        /// <summary>
        /// Keeps a {0} placeholder, filled with the SOAP error message wherever it is used.
        /// </summary>
        private readonly static string l_sSoapProblemText = Siemens.Runtime.Lng.GetString("EventBrokerService", "SoapProblemText.Text", "The PridaLor provider has the following problem: {0}");
        private readonly static string l_sConnectionProblemText = string.Format(Siemens.Runtime.Lng.GetString("EventBrokerService", "ConnectionProblemText.Text", "{0} has lost the connection to the PridaLor server."), l_sServicename);
        #endregion

        /// <summary>
        /// Refresh timer; null until a session is opened and set back to null by Stopp.
        /// </summary>
        private System.Timers.Timer m_Timer = null;
        private SharedServicesProvider m_provider = null;

        /// <summary>
        /// Single status entry under the key "SSEBS", the same tag the trace output uses; Start
        /// registers it with the provider, and the connect, refresh and error paths switch its
        /// state between Enabled, Error and Failure.
        /// </summary>
        private InfoItem m_infoitemMain = new InfoItem("SSEBS", ComponentStates.Enabled, "", "");

        /// <summary>
        /// Client for the broker's web service; null before the first connect attempt and replaced
        /// on every attempt, which is why most callers check it for null before use.
        /// </summary>
        private EventBrokerManagement m_managementEventBroker = null;

        /// <summary>
        /// Client handlers per event class; a class key is removed with its last handler, and the
        /// whole map is cleared on each successful connect.
        /// </summary>
        private Dictionary<string, List<EventHandler<EventBrokerEventArgs>>> m_dictionaryEventHandlers = new Dictionary<string, List<EventHandler<EventBrokerEventArgs>>>();

        /// <summary>
        /// Subscriptions keyed by "eventClass|filterValue", one entry per single filter value even
        /// when several values went out in one server call; writers lock on the dictionary itself.
        /// </summary>
        private Dictionary<string, SubscriptionInfo> m_dictionarySubscriptions = new Dictionary<string, SubscriptionInfo>();

        /// <summary>
        /// Null or empty means no session: Subscribe and SubscribeEx refuse to run and
        /// TerminateSession skips the server call.
        /// </summary>
        private string m_sSessionId = "";
        /// <summary>
        /// Lease length taken from the server's session reply; the refresh timer reads it as
        /// milliseconds, and this starting value is replaced before any timer is created.
        /// </summary>
        private long m_lLeaseDuration = 1000;

        #endregion


        #region Construction and destruction

        /// <summary>
        /// Konstruktor
        /// </summary>
        public EventBrokerService(SharedServicesProvider provider)
            : base(provider, "", "", false)
        {
            // provider must not be null: it is dereferenced here before being stored.
            TWE("EventBrokerService_ctor", "Provider = '" + provider.ToString() + "'");
            m_provider = provider;
            // Hooks disconnection so the session and refresh timer are torn down when the provider
            // drops.
            m_provider.Disconnected += Provider_Disconnected;
            TWL("EventBrokerService_ctor", null);
        }

        private void Provider_Disconnected(object sender, EventArgs e)
        {
            TWE("Provider_Disconnected", null);
            // Cleared before Stopp runs so subscribe calls arriving during teardown are refused.
            IsConnected = false;
            Stopp();
            TWL("Provider_Disconnected", null);
        }

        /// <summary>
        /// Calls Start, which only adds the status item; opening a session is left to
        /// InitializeEventBroker.
        /// </summary>
        private void Provider_Connected(object sender, EventArgs e)
        {
            TWE("Provider_Connected", null);
            Start();
            TWL("Provider_Connected", null);
        }

        /// <summary>
        /// Re-declared with new and forwarded to the base property, so reads and writes here and
        /// through the base type share one value.
        /// </summary>
        public new bool IsConnected { get => base.IsConnected; set => base.IsConnected = value; }

        /// <summary>
        /// Only registers the status item with the provider; the connection and session come from
        /// InitializeEventBroker.
        /// </summary>
        internal void Start()
        {
            TWE("Start", null);

            //EventBroker
            m_provider.AddInfoItem(m_infoitemMain);

            TWL("Start", null);

        }

        /// <summary>
        /// Stoppen des Services
        /// </summary>
        internal void Stopp()
        {
            TWE("Stopp", "Unsubscribing all subscriptions");
            try
            {
                // The timer is stopped, detached and disposed before the session is ended, so
                // periodic refreshes stop first.
                if (m_Timer != null)
                {
                    m_Timer.Stop();
                    m_Timer.Enabled = false;
                    m_Timer.Elapsed -= new ElapsedEventHandler(Timer_Elapsed);
                    m_Timer.Dispose();
                    m_Timer = null;
                }
                // Sleep(0) gives up the rest of the current time slice to other ready threads.
                System.Threading.Thread.Sleep(0);
                // Termination is asynchronous and its result is only traced on completion;
                // clearing the id afterwards makes the subscribe methods refuse work and makes a
                // second Stopp skip the server call.
                TerminateSession(m_sSessionId);
                m_sSessionId = null;
                System.Threading.Thread.Sleep(0);
            }
            catch (Exception e)
            {
                TW("Exception type: '" + e.GetType().ToString() + "'");
                // A ServerException, taken as the server being gone, is only traced; any other
                // exception is raised as a development request.
                if (e is ServerException)
                {
                    TW("Server is disconnected - Error message: " + e.Message);
                }
                else
                {
                    Siemens.Diagnostics.Failure.DoDevelopmentRequest(e);
                }
            }
            TWE("Stopp", null);
        }


        /// <summary>
        /// Starten des EventBroker Services
        /// </summary>
        /// <returns>ServiceResultArgs</returns>
        internal ServiceResultArgs InitializeEventBroker()
        {
            TWE("InitializeEventBroker", "");

            // Replaced by every connect attempt; the retry loop and the success branch below both
            // read it.
            ServiceResultArgs serviceresultargs = new ServiceResultArgs(false);

            // Back-off values in milliseconds: the upper bound of the wait grows by 3 s per failed
            // attempt, and the wait is capped at 60 s.
            int tryCount = 1;
            int delay = 3000; // = 3 second
            int maxTimerResetDelay = 60000; // = 60 seconds
            Random retryDelayRandom = new Random();

            try
            {


                // Each pass detaches the previous management object's handlers, calls CleanUp and
                // builds a fresh instance, so no handlers stay wired to a discarded instance.
                do
                {
                    if (m_managementEventBroker != null)
                    {
                        m_managementEventBroker.ConnectedChanged -= new EventHandler(ManagementEventBroker_ConnectedChanged);
                        m_managementEventBroker.refreshSessionCompleted -=
                            new refreshSessionCompletedEventHandler(ManagementEventBroker_refreshSessionCompleted);
                        m_managementEventBroker.terminateSessionCompleted -=
                            new terminateSessionCompletedEventHandler(ManagementEventBroker_terminateSessionCompleted);
                        m_managementEventBroker.CleanUp();
                        m_managementEventBroker = null;
                    }

                    m_managementEventBroker = new EventBrokerManagement();

                    // Connection settings are read from the provider parameters on every attempt,
                    // including the decrypted password and the single-sign-on flag.
                    serviceresultargs =
                        m_managementEventBroker.Start(m_provider.Parameters.Connection.Server,
                        m_provider.Parameters.Connection.Port, m_provider.Parameters.Connection.Userid,
                        m_provider.Parameters.Connection.PasswordDecrypt, m_provider.Parameters.Connection.UseHttps,
                        m_provider.Parameters.Connection.UseStandardProxy, m_provider.Parameters.Connection.SingleSignOn);

                    if (!serviceresultargs.Successful)
                    {
                        // Without KeepConnected only one attempt is made, and the failure falls
                        // through to the Failure state below.
                        if (!m_provider.KeepConnected)
                        {
                            break;
                        }

                        // calculate wait time next time. Might be bigger than a max value
                        int waitTimeNextTime = (int)((tryCount++ * delay) * retryDelayRandom.NextDouble());
                        // The wait is tryCount × 3000 ms times a random factor in [0,1), and
                        // tryCount is incremented after use. Attempt 1 with factor 0.5 waits 1500
                        // ms; attempt 30 with factor 0.9 gives 81000 ms, which is capped here to
                        // 60000.
                        if (waitTimeNextTime > maxTimerResetDelay)
                        {
                            waitTimeNextTime = maxTimerResetDelay;
                        }
                        // Error, not Failure, while retries continue; the item returns to Enabled
                        // once a session is opened.
                        m_infoitemMain.ChangeTo(ComponentStates.Error, l_sDisconnectText, l_sDisconnectSolutionText);

                        TW("delayTime for reconnect = " + waitTimeNextTime.ToString());
                        // use some ticks for streched feedback so split the wait time
                        int waitTimeInTicks = (waitTimeNextTime / 10);
                        // Receives a tenth of the computed wait, e.g. 150 for 1500 ms.
                        m_managementEventBroker.WaitingForReconnect(waitTimeInTicks);
                    }

                } while (m_provider.KeepConnected && !serviceresultargs.Successful);

                // now do the normal tassk if a connection is established
                if (serviceresultargs.Successful)
                {
                    // Clearing both maps drops every subscription and handler from an earlier
                    // session, so clients have to subscribe again after a reconnect.
                    TW("remove all items from the eventhandler List");

                    m_dictionaryEventHandlers.Clear();
                    m_dictionarySubscriptions.Clear();

                    // Handlers are attached only to an instance that connected, and only after the
                    // maps are cleared.
                    m_managementEventBroker.ConnectedChanged += new EventHandler(ManagementEventBroker_ConnectedChanged);
                    m_managementEventBroker.refreshSessionCompleted += new refreshSessionCompletedEventHandler(ManagementEventBroker_refreshSessionCompleted);
                    m_managementEventBroker.terminateSessionCompleted += new terminateSessionCompletedEventHandler(ManagementEventBroker_terminateSessionCompleted);

                    SessionInitiationReply sessionInitiationReply = null;

                    // worked fine so, Initialize the EventBroker Session
                    sessionInitiationReply = InitiateSession(m_provider.Parameters.Connection.SymUserId);
                    // A null reply, which InitiateSession also returns when the broker is not
                    // connected or the call throws, reports the instantiate error and leaves
                    // IsConnected and the status item unchanged.
                    if (sessionInitiationReply != null)
                    {
                        m_sSessionId = sessionInitiationReply.sessionId;
                        TW("A new Session was initialized - SessionId = '" + m_sSessionId + "'");
                        // The timer created next fires at 80% of the lease using integer division:
                        // a lease of 60000 gives (60000/10)*8 = 48000 ms. A lease under 10 gives
                        // 0, which the Timer constructor rejects with ArgumentException, ending in
                        // the generic catch.
                        m_lLeaseDuration = sessionInitiationReply.leaseDuration;

                        //Create and start 80% of the sessiontime a timer to refreshing the session.
                        m_Timer = new System.Timers.Timer((m_lLeaseDuration / 10) * 8);
                        // AutoReset keeps the timer firing every interval; Timer_Elapsed disables
                        // and re-enables it around each refresh.
                        m_Timer.AutoReset = true;
                        m_Timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
                        // Enabled is set last, after the handler is attached.
                        m_Timer.Enabled = true;
                        m_infoitemMain.ChangeTo(ComponentStates.Enabled);
                        IsConnected = true;

                        // Success is reported only once the session exists and the timer runs.
                        serviceresultargs.ChangeTo(true);
                    }
                    else
                    {
                        serviceresultargs.ChangeTo(l_sUnableToInstanciate, l_sDisconnectSolutionText);
                    }

                }
                else
                {
                    // last connect attempt was not successful. So set the failure state
                    m_infoitemMain.ChangeTo(ComponentStates.Failure, serviceresultargs.ProblemText, serviceresultargs.SolutionText);
                    // The broker's own problem text goes to the status item, while the caller gets
                    // a generic restart message.
                    IsConnected = false;
                    serviceresultargs.ChangeTo("Connect to the Eventbroker service failed!", "Please restart this application.");
                }

            }
            catch (SoapException e)
            {
                // The SOAP detail XML, when present, is logged together with the stack trace.
                Failure.DoStackTrace(e, e.Detail != null ? e.Detail.InnerXml : "");

                m_infoitemMain.ChangeTo(ComponentStates.Failure, l_sUnableToConnect + " " + e.Message, l_sUnableToConnectHelp);
                IsConnected = false;
                serviceresultargs.ChangeTo(string.Format(l_sSoapProblemText, e.Message), "Please restart this application.");
            }
            catch (Exception e)
            {
                // Unlike the SOAP path's restart advice, this path hands the caller the exception
                // message with the configuration hint.
                Failure.DoStackTrace(e);
                m_infoitemMain.ChangeTo(ComponentStates.Failure, l_sUnableToConnect + " " + e.Message, l_sUnableToConnectHelp);
                IsConnected = false;
                serviceresultargs.ChangeTo(l_sUnableToConnect + " " + e.Message, l_sUnableToConnectHelp);
            }
            SystemInfo3.LogMemoryUsage("EventBrokerService started");
            TWL("InitializeEventBroker", serviceresultargs);

            return serviceresultargs;
        }

        /// <summary>
        /// Completion of the asynchronous termination started in TerminateSession; results and
        /// errors are only logged, and no state changes.
        /// </summary>
        private void ManagementEventBroker_terminateSessionCompleted(object sender, terminateSessionCompletedEventArgs e)
        {
            TWE("ManagementEventBroker_terminateSessionCompleted", "");
            if (e.Error != null)
            {
                Failure.DoStackTrace(e.Error);
                TWL("ManagementEventBroker_terminateSessionCompleted - Error", e.Error.Message);
                return;
            }
            TW("ManagementEventBroker_terminateSessionCompleted - Result = " + e.Result.sessionId);
            TWL("ManagementEventBroker_terminateSessionCompleted", e.Result.sessionId);
        }

        /// <summary>
        /// Copies the management object's Connected flag onto the status item only; IsConnected and
        /// the session are left as they are.
        /// </summary>
        private void ManagementEventBroker_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_managementEventBroker.Connected)
            {
                m_infoitemMain.ChangeTo(ComponentStates.Enabled);
            }
            else
            {
                m_infoitemMain.ChangeTo(ComponentStates.Error, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

        /// <summary>
        /// Completion of the timer's refreshSessionAsync. Errors are logged with the session id,
        /// and a SOAP error is converted before its stack trace is logged. A false
        /// refreshedSuccessfully is only traced; the session is not renewed here.
        /// </summary>
        private void ManagementEventBroker_refreshSessionCompleted(object sender, refreshSessionCompletedEventArgs e)
        {
            TWE("ManagementEventBroker_refreshSessionCompleted", "");
            if (e.Error != null)
            {
                Failure.DoDevelopmentRequest(e.Error, "SessionId = '" + m_sSessionId + "'");
                if (e.Error is System.Web.Services.Protocols.SoapException)
                {
                    SymphoniaException except = Siemens.Symphonia.Services.Service.ConvertSoapException2SymphoniaException((SoapException)e.Error);
                    Failure.DoStackTrace(except, except.ToString());
                }
                else
                {
                    Failure.DoStackTrace(e.Error);
                }
                TWL("ManagementEventBroker_refreshSessionCompleted", null);
                return;
            }
            if (e.Result.refreshedSuccessfully)
            {
                TW("refersh session ok!");
            }
            else
            {
                TW("refersh session not ok!");
            }
            TWL("ManagementEventBroker_refreshSessionCompleted", e.Result.refreshedSuccessfully);
        }

        /// <summary>
        /// Handles an asynchronous initiateSession completion. On error it sets the status item to
        /// Failure, adds a user-visible item for SOAP faults, and clears IsConnected. On success it
        /// stores the session and starts a refresh timer at half the lease, e.g. 30000 ms for a
        /// 60000 lease, rather than the 80% used by InitializeEventBroker.
        /// </summary>
        private void ManagementEventBroker_initiateSessionCompleted(object sender, initiateSessionCompletedEventArgs e)
        {
            TWE("ManagementEventBroker_initiateSessionCompleted", "");
            if (e.Error != null)
            {
                if (e.Error is SoapException)
                {
                    SymphoniaException except = Siemens.Symphonia.Services.Service.ConvertSoapException2SymphoniaException((SoapException)e.Error);
                    Failure.DoStackTrace(except, except.ToString());
                    m_infoitemMain.ChangeTo(ComponentStates.Failure, l_sUnableToConnect + " " + except.Message, l_sUnableToConnectHelp);
                    m_provider.AddUserItem(UserInfoItem.InfoStates.Failure, l_sSoapProblemCaption, string.Format(l_sSoapProblemText, except.Message));
                }
                else
                {
                    Failure.DoStackTrace(e.Error);
                    m_infoitemMain.ChangeTo(ComponentStates.Failure, l_sUnableToConnect + " " + e.Error.Message, l_sUnableToConnectHelp);
                }
                IsConnected = false;
                TWL("ManagementEventBroker_initiateSessionCompleted", "");
                return;
            }
            if (e.Result != null)
            {
                m_sSessionId = e.Result.sessionId;
                TW("A new Session was initialized - SessionId = '" + m_sSessionId + "'");
                m_lLeaseDuration = e.Result.leaseDuration;
                //Create and start half of the sessiontime a timer to refreshing the session.
                m_Timer = new System.Timers.Timer(m_lLeaseDuration / 2);
                m_Timer.Enabled = true;
                m_Timer.AutoReset = true;
                m_Timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
                m_infoitemMain.ChangeTo(ComponentStates.Enabled);
                IsConnected = true;
            }
            else
            {
                IsConnected = false;
            }
            TWL("ManagementEventBroker_initiateSessionCompleted", "");
        }

        /// <summary>
        /// Disables the timer around the refresh call; re-enabling restarts the interval count, so
        /// the next refresh comes one full interval after this handler ends. The traced result is
        /// always False because RefreshSession only starts the asynchronous call.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            TWE("Timer_Elapsed", "");
            m_Timer.Enabled = false;
            bool bResult = false;
            if (m_managementEventBroker != null)
            {
                bResult = RefreshSession(m_sSessionId);
                TW("The Session '" + m_sSessionId + "' was refreshed. Result = " + bResult.ToString());
            }
            m_Timer.Enabled = true;
            TWL("Timer_Elapsed", null);
        }

        #endregion

        #region IEventBroker Members

        /// <summary>
        /// Returns the registered Eventhandlers of an EventClass
        /// </summary>
        /// <param name="sEventId">EventClass</param>
        /// <returns>the registered Eventhandlers</returns>
        public EventHandler<EventBrokerEventArgs>[] GetEventHandlers(string sEventId)
        {
            // Returns a copy, so callers cannot change the registered list; an unknown id yields
            // an empty array.
            TWE("EventBrokerEventHandler", "sEventId = '" + sEventId + "'");
            List<EventHandler<EventBrokerEventArgs>> listEventHandler = new List<EventHandler<EventBrokerEventArgs>>();
            if (m_dictionaryEventHandlers.ContainsKey(sEventId))
            {
                listEventHandler.AddRange(m_dictionaryEventHandlers[sEventId].ToArray());
            }
            TWL("EventBrokerEventHandler", "ListEventHandler.Count: " + listEventHandler.Count.ToString());
            return listEventHandler.ToArray();
        }

        /// <summary>
        /// Subscribes a Client Eventhandler 
        /// </summary>
        /// <param name="sEventClass">EventClass</param>
        /// <param name="sFilter">Filter, can be a comma seperated list of Filter values. When there is one wrong filter value, the function wil fail setting up the complete subscription.</param>
        /// <param name="clientEvent">EventHandler</param>
        /// <returns>returns the SubscriptionId as string</returns>
        public string Subscribe(string sEventClass, string sFilter, EventHandler<EventBrokerEventArgs> clientEvent)
        {
            // clientEvent must not be null: ToString is called here, outside the try, so the
            // exception reaches the caller.
            TWE("Subscribe", "sEventClass = '" + sEventClass + "' - sFilter = '" + sFilter + "' - clientEvent = '" + clientEvent.ToString() + "'");
            string sResult = "";
            // Without the connected flag and a session id the call returns "" at once, the same
            // value as a failed subscribe.
            if (
                !IsConnected ||
                string.IsNullOrEmpty(m_sSessionId)
                )
            {
                TW("Service is stopped or Session Id is NULL or empty");
                TWL("Subscribe", null);
                return "";
            }
            try
            {
                if (m_managementEventBroker != null)
                {
                    // Collects the filter values that still need a server subscription, skipping
                    // values repeated in sFilter or already registered for this class. With class
                    // "A" and filter "x,y,x" where "A|y" exists, only "x" is sent. An empty filter
                    // splits to one empty value keyed "A|", and a null filter throws and is caught
                    // below.
                    List<string> listFilter = new List<string>();
                    string[] subfilters = sFilter.Split(',');
                    foreach (string subfilter in subfilters)
                    {
                        string combinedkey = sEventClass + "|" + subfilter;
                        if (!listFilter.Contains(subfilter) && !m_dictionarySubscriptions.ContainsKey(combinedkey))
                        {
                            listFilter.Add(subfilter);
                        }
                    }
                    if (listFilter.Count > 0)
                    {
                        // One server call covers all new values, and every resulting key stores
                        // the same returned subscription id; an empty result records nothing, yet
                        // the handler below is still registered.
                        sResult = m_managementEventBroker.subscribe(m_sSessionId, sEventClass, string.Join(",", listFilter.ToArray<string>()));
                        if (!string.IsNullOrEmpty(sResult))
                        {
                            foreach (string subfilter in listFilter)
                            {
                                string combinedkey = sEventClass + "|" + subfilter;
                                try
                                {
                                    // Re-checked under the same lock that
                                    // GetRegisteredSubscriptionResult and
                                    // RemoveRegisteredSubscriptionsKey take.
                                    lock (m_dictionarySubscriptions)
                                    {
                                        if (!m_dictionarySubscriptions.ContainsKey(combinedkey))
                                        {
                                            m_dictionarySubscriptions.Add(combinedkey, new SubscriptionInfo(sEventClass, subfilter, sResult));
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Failure.DoException(e, "CombinedKey = " + combinedkey + " - EventClass = " + sEventClass + " - FilterItem = " + subfilter + " - SubscriptionId = " + sResult);
                                }
                            }
                        }
                    }
                    // Each handler is listed once per class. A handler already listed is not
                    // attached again; a new one is also recorded on every existing subscription of
                    // this class, including those from earlier calls.
                    if (m_dictionaryEventHandlers.ContainsKey(sEventClass))
                    {
                        if (!m_dictionaryEventHandlers[sEventClass].Contains(clientEvent))
                        {
                            m_dictionaryEventHandlers[sEventClass].Add(clientEvent);
                            foreach (SubscriptionInfo info in m_dictionarySubscriptions.Values)
                            {
                                if (info.EventClass == sEventClass)
                                {
                                    info.AddEventHandler(clientEvent);
                                }
                            }
                        }
                    }
                    else
                    {
                        List<EventHandler<EventBrokerEventArgs>> _list = new
                           List<EventHandler<EventBrokerEventArgs>>();
                        _list.Add(clientEvent);
                        m_dictionaryEventHandlers.Add(sEventClass, _list);
                        foreach (SubscriptionInfo info in m_dictionarySubscriptions.Values)
                        {
                            if (info.EventClass == sEventClass)
                            {
                                info.AddEventHandler(clientEvent);
                            }
                        }
                    }
                    TW("Class '" + sEventClass + "' was Added in the m_dictionaryEventHandlers.");
                }
            }
            catch (Exception e)
            {
                // Errors are reported, not thrown; sResult keeps whatever it held, which is "" if
                // the server call did not return.
                Failure.DoDevelopmentRequest(e,
                   "Subscribe Error SessionId[" + m_sSessionId + "], EventClass[" + sEventClass + "], Filter[" + sFilter + "]");
            }
            TWL("Subscribe", sResult);
            return sResult;
        }

        /// <summary>
        /// Follows the same flow as Subscribe but returns a result object: the server's
        /// SubscribeResultArgs when new filter values were sent. Otherwise it is a false result,
        /// made true only if the handler is new for the class and a subscription of that class
        /// exists. A call whose values are all registered and whose handler is already listed
        /// therefore reports unsuccessful.
        /// </summary>
        public SubscribeResultArgs SubscribeEx(string sEventClass, string sFilter, EventHandler<EventBrokerEventArgs> clientEvent)
        {
            // clientEvent must not be null: it is dereferenced here, outside the try.
            TWE("SubscribeEx", "sEventClass = '" + sEventClass + "' - sFilter = '" + sFilter + "' - clientEvent = '" + clientEvent.ToString() + "'");
            SubscribeResultArgs resultargs = new SubscribeResultArgs(false);
            if (
                !IsConnected ||
                string.IsNullOrEmpty(m_sSessionId)
                )
            {
                resultargs.ChangeTo("Eventbroker service is not connected or the session id is empty or NULL", "");
                TW("Service is stopped or Session Id is NULL or empty");
                TWL("SubscribeEx", null);
                return resultargs;
            }
            try
            {
                if (m_managementEventBroker != null)
                {
                    List<string> listFilter = new List<string>();
                    string[] subfilters = sFilter.Split(',');
                    foreach (string subfilter in subfilters)
                    {
                        string combinedkey = sEventClass + "|" + subfilter;
                        if (!listFilter.Contains(subfilter) && !m_dictionarySubscriptions.ContainsKey(combinedkey))
                        {
                            listFilter.Add(subfilter);
                        }
                    }
                    
                    if (listFilter.Count > 0)
                    {
                        // The server result replaces the local one and carries the subscription id
                        // that is stored below for each new value.
                        resultargs = m_managementEventBroker.SubscribeEx(m_sSessionId, sEventClass, string.Join(",", listFilter.ToArray<string>()));
                        if (resultargs.Successful)
                        {
                            foreach (string subfilter in listFilter)
                            {
                                string combinedkey = sEventClass + "|" + subfilter;
                                try
                                {
                                    lock (m_dictionarySubscriptions)
                                    {
                                        if (!m_dictionarySubscriptions.ContainsKey(combinedkey))
                                        {
                                            m_dictionarySubscriptions.Add(combinedkey, new SubscriptionInfo(sEventClass, subfilter, resultargs.SubscriptionId));
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Failure.DoException(e, "CombinedKey = " + combinedkey + " - EventClass = " + sEventClass + " - FilterItem = " + subfilter + " - SubscriptionId = " + resultargs.SubscriptionId);
                                }
                            }
                        }
                    }
                    if (m_dictionaryEventHandlers.ContainsKey(sEventClass))
                    {
                        if (!m_dictionaryEventHandlers[sEventClass].Contains(clientEvent))
                        {
                            m_dictionaryEventHandlers[sEventClass].Add(clientEvent);
                            foreach (SubscriptionInfo info in m_dictionarySubscriptions.Values)
                            {
                                if (info.EventClass == sEventClass)
                                {
                                    info.AddEventHandler(clientEvent);
                                    // With nothing sent, a matching existing subscription counts
                                    // as success; a server call that failed keeps its failed
                                    // result.
                                    if (listFilter.Count == 0 || resultargs.Successful)
                                    {
                                        resultargs.ChangeTo(true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        List<EventHandler<EventBrokerEventArgs>> _list = new
                           List<EventHandler<EventBrokerEventArgs>>();
                        _list.Add(clientEvent);
                        m_dictionaryEventHandlers.Add(sEventClass, _list);
                        foreach (SubscriptionInfo info in m_dictionarySubscriptions.Values)
                        {
                            if (info.EventClass == sEventClass)
                            {
                                info.AddEventHandler(clientEvent);
                                if (listFilter.Count == 0 || resultargs.Successful)
                                {
                                    resultargs.ChangeTo(true);
                                }
                            }
                        }
                    }
                    TW("Class '" + sEventClass + "' was Added in the m_dictionaryEventHandlers.");
                }
            }
            catch (Exception e)
            {
                // The exception is placed in the returned result as well as reported.
                resultargs.ChangeTo(e);
                Failure.DoDevelopmentRequest(e,
                   "Subscribe Error SessionId[" + m_sSessionId + "], EventClass[" + sEventClass + "], Filter[" + sFilter + "]");
            }
            TWL("SubscribeEx", resultargs);
            return resultargs;
        }

        /// <summary>
        /// modify the filter on an existing subscription
        /// </summary>
        /// <param name="sSubscriptionId">Id of an existing subscription</param>
        /// <param name="sFilter">the new filter</param>
        public void ModifySubscription(string sSubscriptionId, string sFilter)
        {
            // Sends the new filter straight to the broker for this session; the local
            // "class|filter" keys stay as they were, so later Subscribe calls still compare
            // against the old values.
            TWE("ModifySubscription", "sSubscriptionId = '" + sSubscriptionId + "' - sFilter = '" + sFilter + "'");
            try
            {
                if (m_managementEventBroker != null)
                {
                    m_managementEventBroker.modifySubscription(m_sSessionId, sSubscriptionId, sFilter);
                }
            }
            catch (Exception e)
            {
                Failure.DoException(e, "SubscriptionId = '" + sSubscriptionId + "' - Filter = '" + sFilter + "'");
            }
            TWL("ModifySubscription", null);
        }

        /// <summary>
        /// UnSubscribe an Eventhandler.
        /// </summary>
        /// <param name="sSubscriptionId">Id of an existing subscription</param>
        public void UnSubscribe(string sSubscriptionId, string sEventClass, EventHandler<EventBrokerEventArgs> clientEvent, bool bLastSubscription)
        {
            // clientEvent must not be null here either, since it is dereferenced outside the try.
            TWE("UnSubscribe", "SubscriptionId = '" + sSubscriptionId + "' - EventClass = '" + sEventClass + "' - ClientEvent = '" + clientEvent.ToString() + "' - LastSubscription = '" + bLastSubscription.ToString() + "'");
            try
            {
                if (m_managementEventBroker != null)
                {
                    TW("unsubscribe is not necassary");
                    // No server call is made. Only when bLastSubscription is true is the handler
                    // taken out of the class list, and the class key goes with its last handler.
                    // Recorded subscriptions stay in the map for RemoveRegisteredSubscriptionsKey
                    // to remove. A class with no list throws KeyNotFoundException, which the catch
                    // reports.
                    if (bLastSubscription)
                    {
                        // remove the clientEventHandler from the list
                        if (m_dictionaryEventHandlers[sEventClass].Contains(clientEvent))
                        {
                            m_dictionaryEventHandlers[sEventClass].Remove(clientEvent);
                            if (m_dictionaryEventHandlers[sEventClass].Count == 0)
                            {
                                m_dictionaryEventHandlers.Remove(sEventClass);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e, "SessionId = '" + m_sSessionId + "' - SubscriptionId = '" + sSubscriptionId + "'");
            }
            TWL("UnSubscribe", null);
        }

        #region Construction and destruction functions

        /// <summary>
        /// Start a new EventBroker Session
        /// </summary>
        /// <param name="sClientIdentifier">OSDir User-Id</param>
        private SessionInitiationReply InitiateSession(string sClientIdentifier)
        {
            // Returns null when the management object is missing or not connected or the call
            // throws; InitializeEventBroker treats null as failure.
            TWE("InitiateSession", "ClientIdentifier = '" + sClientIdentifier + "'");
            SessionInitiationReply sessionInitiationReply = null;
            try
            {
                if (m_managementEventBroker != null && m_managementEventBroker.Connected)
                {
                    sessionInitiationReply = m_managementEventBroker.initiateSession(sClientIdentifier);
                    if (sessionInitiationReply != null)
                    {
                        TWL("InitiateSession", "SessionID: " + sessionInitiationReply.sessionId + " leaseDuration: " + sessionInitiationReply.leaseDuration);
                    }
                    else
                    {
                        TWL("InitiateSession", "Unsuccessful - sessionInitiationReply == null");
                    }
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e, "ClientIdentifier = '" + sClientIdentifier + "'");
                TWL("InitiateSession", "Unsuccessful - " + e.Message);
            }
            return sessionInitiationReply;
        }

        /// <summary>
        /// Terminate the Eventbrokersession
        /// </summary>
        /// <param name="sSessionID"></param>
        public void TerminateSession(string sSessionID)
        {
            TWE("TerminateSession", "sSessionID = '" + sSessionID + "'");
            // Starts termination asynchronously and skips the call when there is no management
            // object or the id is empty. Errors are reported only while the provider still counts
            // as connected, so teardown after a lost connection stays quiet.
            try
            {
                if (m_managementEventBroker != null && !string.IsNullOrEmpty(sSessionID))
                {
                    m_managementEventBroker.terminateSessionAsync(sSessionID);
                }
            }
            catch (Exception e)
            {
                if (m_provider.IsConnected)
                {
                    Failure.DoDevelopmentRequest(e, "SessionId = '" + sSessionID + "'");
                }
            }
            TWL("TerminateSession", null);
        }

        /// <summary>
        /// Starts refreshSessionAsync and returns false in every case; the outcome arrives in
        /// ManagementEventBroker_refreshSessionCompleted.
        /// </summary>
        private bool RefreshSession(string sSessionID)
        {
            TWE("RefreshSession", "sSessionID = '" + sSessionID + "'");
            bool bresult = false;
            try
            {
                if (m_managementEventBroker != null)
                {
                    m_managementEventBroker.refreshSessionAsync(sSessionID);
                }
            }
            catch (Exception e)
            {
                Failure.DoDevelopmentRequest(e, "SessionId = '" + sSessionID + "'");
            }
            TWL("RefreshSession", null);
            return bresult;
        }

        /// <summary>
        /// Returns null after Stopp and "" before the first session is opened.
        /// </summary>
        public string GetSessionID()
        {
            TWE("GetSessionId", "");
            TWL("GetSessionId", m_sSessionId);
            return m_sSessionId;
        }

        #region subscription ee internals

        /// <summary>
        /// Looks up a "class|filter" key under the lock and returns its stored subscription id, or
        /// null for an unknown key.
        /// </summary>
        public string GetRegisteredSubscriptionResult(string sCombinedKey)
        {
            SubscriptionInfo subscriptioninfo = null;
            lock (m_dictionarySubscriptions)
            {
                m_dictionarySubscriptions.TryGetValue(sCombinedKey, out subscriptioninfo);
            }
            if (subscriptioninfo != null)
            {
                return subscriptioninfo.Result;
            }
            return null;
        }

        /// <summary>
        /// Removes one key under the lock and ignores a key that is not present; other keys sharing
        /// the same subscription id are kept.
        /// </summary>
        public void RemoveRegisteredSubscriptionsKey(string sCombinedKey)
        {
            lock (m_dictionarySubscriptions)
            {
                if (m_dictionarySubscriptions.ContainsKey(sCombinedKey))
                {
                    m_dictionarySubscriptions.Remove(sCombinedKey);
                }
            }
        }

        #endregion
        #endregion

        #endregion

        #region IEventBB stuff

        /// <summary>
        /// Snapshot copy, so later changes to the map do not affect the returned array.
        /// </summary>
        internal SubscriptionInfo[] RegisteredSubscriptions
        {
            get
            {
                return new List<SubscriptionInfo>(m_dictionarySubscriptions.Values).ToArray();
            }
        }

        /// <summary>
        /// Gibt die ServiceParameter zurück
        /// </summary>
        internal ServiceParameter ServiceParameter
        {
            // Reads from the management object, which exists only after InitializeEventBroker has
            // run.
            get
            {
                return m_managementEventBroker.ServiceInfo;
            }
        }

        /// <summary>
        /// Gibt die SymphoniaEventBrokerManagement zurück
        /// </summary>
        internal EventBrokerManagement EventBrokerManagement
        {
            // Null before the first connect attempt; replaced on each attempt in
            // InitializeEventBroker.
            get
            {
                return m_managementEventBroker;
            }
        }
        #endregion


        /// <summary>
        /// Schreibt einen Verfolgungseintrag vor dem Aufruf
        /// </summary>
        /// <param name="sName">Methodenname</param>
        /// <param name="sParameters">Aufrufparameter</param>
        private void TWE(string sName, string sParameters)
        {
            // Produces "Name (E)" or "Name (E) - params".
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
        /// Schreibt einen Verfolgungseintrag nach dem Aufruf
        /// </summary>
        /// <param name="sName">Methodenname</param>
        /// <param name="oReturn">Rückgabewert</param>
        private void TWL(string sName, object oReturn)
        {
            // Produces "Name (L)" or "Name (L) - Return = value", using the value's ToString.
            if (oReturn == null)
            {
                TW(sName + " (L)");
            }
            else
            {
                TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }

        private void TW(string sText)
        {
            // Writes under the "SSEBS" category only while tracing is active; callers still build
            // their message strings either way.
            if (!Siemens.Diagnostics.Trace.Active)
            {
                return;
            }
            Siemens.Diagnostics.Trace.WriteLine(sText, "SSEBS");
        }

        /// <summary>
        /// Record of one event class/filter value pair and the subscription id the server returned
        /// for it, plus readable names of the handlers attached to it.
        /// </summary>
        internal class SubscriptionInfo
        {
            private string m_sEventClass = "";
            private string m_sFilter = "";
            private string m_sResult = "";
            /// <summary>
            /// Holds handler descriptions, not delegates, and does not filter duplicates, so a
            /// handler added twice appears twice.
            /// </summary>
            private List<string> m_listTargetMethods = new List<string>();


            public SubscriptionInfo(string sEventClass, string sFilter, string sResult)
            {
                m_sEventClass = sEventClass;
                m_sFilter = sFilter;
                m_sResult = sResult;
            }

            public string EventClass
            {
                get
                {
                    return m_sEventClass;
                }
            }

            public string Filter
            {
                get
                {
                    return m_sFilter;
                }
            }

            public string Result
            {
                get
                {
                    return m_sResult;
                }
            }

            /// <summary>
            /// Returns a copy of the description list.
            /// </summary>
            public string[] TargetMethods
            {
                get
                {
                    return m_listTargetMethods.ToArray();
                }
            }

            /// <summary>
            /// Builds "Target.Method" text. An instance whose ToString is "App.Form1" with method
            /// "Void OnEvent(System.Object, ...)" gives "App.Form1.OnEvent(System.Object, ...)". A
            /// static method yields "NULL.OnEvent(...)", and a null delegate just "NULL".
            /// </summary>
            public void AddEventHandler(EventHandler<EventBrokerEventArgs> eventhandlerMethod)
            {
                if (eventhandlerMethod == null)
                {
                    m_listTargetMethods.Add("NULL");
                    return;
                }
                string sEventHandlerKey = "";
                if (eventhandlerMethod.Method == null)
                {
                    sEventHandlerKey += "NULL";
                }
                else
                {
                    sEventHandlerKey = eventhandlerMethod.Method.ToString();
                    // The check is case-insensitive, so it matches the "Void " prefix that
                    // MethodInfo.ToString writes; the first five characters are cut.
                    if (sEventHandlerKey.ToLowerInvariant().StartsWith("void "))
                    {
                        sEventHandlerKey = sEventHandlerKey.Remove(0, 5);
                    }
                }
                if (eventhandlerMethod.Target == null)
                {
                    sEventHandlerKey = "NULL." + sEventHandlerKey;
                }
                else
                {
                    sEventHandlerKey = eventhandlerMethod.Target.ToString() + "." + sEventHandlerKey;
                }
                m_listTargetMethods.Add(sEventHandlerKey);
            }

        }

    }  // end of Class EventBrokerService
}

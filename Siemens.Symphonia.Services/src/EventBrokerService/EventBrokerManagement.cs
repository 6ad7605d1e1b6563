#region

#endregion

namespace Siemens.Symphonia.Services.EventBrokerService
{
    #region

    using System.Collections.Generic;
    using Siemens.Symphonia.Services.EventBrokerWebService;
    using Siemens.Runtime;
    using Siemens.Diagnostics;

    #endregion
    
    /// <summary>
    /// Wraps the EventBroker SOAP proxy: every call prepares URL, proxy and authentication header
    /// first, then retries until CheckServiceInfo marks the result done.
    /// </summary>
    public class EventBrokerManagement : Service
    {
        #region Fields (5)

        /// <summary>
        /// reference to the Web Service
        /// </summary>
        private EventBroker_Service m_EventBrokerWebService;

        /// <summary>
        /// this.m_sServiceName -Name of the Webservice"
        /// </summary>
        private string m_sServiceName;

        /// <summary>
        /// selseceted symphonia service
        /// </summary>
        private ServiceParameter m_ServiceInfo;

        /// <summary>
        /// Filled by nothing shown here; Start uses the base ServiceInfo instead.
        /// </summary>
        private List<ServiceParameter> m_listServiceInfos = new List<ServiceParameter>();
        #endregion Fields

        #region Events (8)

        /// <summary>
        /// pull events event
        /// </summary>
        public event pullEventsCompletedEventHandler pullEventsCompleted;

        /// <summary>
        /// init session event
        /// </summary>
        public event initiateSessionCompletedEventHandler initiateSessionCompleted;

        /// <summary>
        /// subscriptions event
        /// </summary>
        public event modifySubscriptionCompletedEventHandler modifySubscriptionCompleted;

        /// <summary>
        /// refresh session event
        /// </summary>
        public event refreshSessionCompletedEventHandler refreshSessionCompleted;

        /// <summary>
        /// subscriptions event
        /// </summary>
        public event subscribeCompletedEventHandler subscribeCompleted;

        /// <summary>
        /// terminate session event
        /// </summary>
        public event terminateSessionCompletedEventHandler terminateSessionCompleted;

        /// <summary>
        /// unsubscriptions event
        /// </summary>
        public event unsubscribeCompletedEventHandler unsubscribeCompleted;

        #endregion Events

        #region Constructors (2)
        /// <summary>
        /// Initializes a new instance of the <see cref="EventBrokerManagement"/> class.
        /// </summary>
        /// <param name="relatedEventBrokerService">The service related to this EBS.</param>
        public EventBrokerManagement(Siemens.Symphonia.Services.Service relatedEventBrokerService)
            : base(relatedEventBrokerService)
        {
            // relatedEventBrokerService is dereferenced only when tracing, so a null argument
            // fails only with trace on, unless the base constructor rejects it first.
            if (Trace.Active)
            { this.TWE("EventBrokerManagement _ctor",  "Related Service: " + relatedEventBrokerService.ServiceInfo.URI); }

            this.InitEventBrokerManagement();

            if (Trace.Active)
            { this.TWL("EventBrokerManagement _ctor", null); }
        }

        /// <summary>
        /// standard constructor
        /// </summary>
        public EventBrokerManagement()
        {
            this.InitEventBrokerManagement();
        }

        private void InitEventBrokerManagement()
        {
            // The registry value overrides the SOAP timeout in milliseconds; 5000 is used when it
            // is missing.
            this.m_EventBrokerWebService = new EventBroker_Service();
            this.m_EventBrokerWebService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.HKLM, "SOFTWARE\\Elmerio\\PridaLor", "EventBrokerSoapRequestTimeout", 5000, false);
            this.m_EventBrokerWebService.UserAgent = UserAgent; // This is common for all services

            // Using the asynchronous thing 
            this.m_EventBrokerWebService.pullEventsCompleted += new pullEventsCompletedEventHandler(this.EventBrokerWebService_pullEventsCompleted);
            this.m_EventBrokerWebService.initiateSessionCompleted += new initiateSessionCompletedEventHandler(this.EventBrokerWebService_initiateSessionCompleted);
            this.m_EventBrokerWebService.modifySubscriptionCompleted += new modifySubscriptionCompletedEventHandler(this.EventBrokerWebService_modifySubscriptionCompleted);
            this.m_EventBrokerWebService.refreshSessionCompleted += new refreshSessionCompletedEventHandler(this.EventBrokerWebService_refreshSessionCompleted);
            this.m_EventBrokerWebService.subscribeCompleted += new subscribeCompletedEventHandler(this.EventBrokerWebService_subscribeCompleted);
            this.m_EventBrokerWebService.terminateSessionCompleted += new terminateSessionCompletedEventHandler(this.EventBrokerWebService_terminateSessionCompleted);
            this.m_EventBrokerWebService.unsubscribeCompleted += new unsubscribeCompletedEventHandler(this.EventBrokerWebService_unsubscribeCompleted);
            
            // The service name comes from the proxy's default URL, before SetParameter replaces it
            // with the chosen server's URI.
            this.m_sServiceName = GetServiceNameFromUrl(this.m_EventBrokerWebService.Url);
        }

        #endregion Constructors
 
        #region Methods (27)

        #region Start
        /// <summary>
        /// Initializes event broker service.
        /// </summary>
        /// <param name="sServer"> The Domain or IP-adress of the Ens Webservice</param>
        /// <param name="iPort">  The Port of the Ens Webservice</param>
        /// <param name="sUser">  The username</param>
        /// <param name="sPassword"> The password</param>
        /// <param name="bUseHttps">  true = https connection, false = http connection</param>
        /// <param name="bUseStandardProxy"> true = standard proxy, false = custom proxy</param>
        /// <param name="bUseSingleSignOn"> true = Symphonia Single Sign On, false = Symphonia Custom Sign ON</param>
        /// <returns> The result of the Ens Start as ServiceResultArgs</returns>
        /// <remarks>
        /// This method can be used for reconnect. In case of reconnect wait method blocks until service is available again
        /// </remarks>
        public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            // Init1 picks a service; when none is reachable ServiceInfo stays null and the result
            // is rewritten to report that a reconnect was started.
            ServiceResultArgs oResultArgs = this.Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, false, m_sServiceName, "", false, false);
            // Kept so the selected service can be handed to event subscription services.
            this.m_ServiceInfo = this.ServiceInfo;

            // For EBS Management, the first service must be checked
            // in any case, as services can have waiting blocs! 
            // This m_ServiceInfo is handed over to all Event Subscription Services
            if (this.m_ServiceInfo == null)
                oResultArgs.ChangeTo("no service found", "reconnect is started");
            else
                SetParameter();
           
            return oResultArgs;
        }
        #endregion Start
        /// <summary>
        /// Sets User and Password and restarts service if already started.
        /// </summary>
        /// <param name="sUser">The user to be set.</param>
        /// <param name="sPassword">The password to be set.</param>
        public void SetCredencials(string sUser, string sPassword)
        {
            // Only stores the values; nothing here restarts the service, despite the summary.
            this.User = sUser;
            this.Password = sPassword;
        }

        /// <summary>
        /// Event handling method for "unsubscribeCompleted" event from web service.
        /// </summary>
        /// <param name="sender">Instance of web service</param>
        /// <param name="e">This parameter isn't used</param>
        private void EventBrokerWebService_unsubscribeCompleted(object sender, unsubscribeCompletedEventArgs e)
        {
            if (this.unsubscribeCompleted != null)
            {
                this.unsubscribeCompleted(this, e);
            }
        }

        /// <summary>
        /// Event handling method for "terminateSessionCompleted" event from web service.
        /// </summary>
        /// <param name="sender">Instance of web service</param>
        /// <param name="e">Arguments for "terminateSessionCompleted" event.</param>
        private void EventBrokerWebService_terminateSessionCompleted(object sender, terminateSessionCompletedEventArgs e)
        {
            if (Trace.Active)
            { this.TWE("EventBrokerWebService_TerminateSessionCompleted", null); } 
            if (this.terminateSessionCompleted != null)
            {
                this.terminateSessionCompleted(this, e);
            }
            if (Trace.Active)
            { this.TWL("EventBrokerWebService_TerminateSessionCompleted", null); } 
        }

        /// <summary>
        /// Event handling method for "subscribeCompleted" event from web service.
        /// </summary>
        /// <param name="sender">Instance of web service</param>
        /// <param name="e">This parameter isn't used</param>
        private void EventBrokerWebService_subscribeCompleted(object sender, subscribeCompletedEventArgs e)
        {
            if (Trace.Active)
            { this.TWE("EventBrokerWebService_SubscribeCompleted", null); } 
            if (this.subscribeCompleted != null)
            {
                this.subscribeCompleted(this, e);
            }
            if (Trace.Active)
            { this.TWL("EventBrokerWebService_SubscribeCompleted", null); } 
        }

        /// <summary>
        /// Event handling method for "refreshSessionCompleted" event from web service.
        /// </summary>
        /// <param name="sender">Instance of web service</param>
        /// <param name="e">Arguments for "refreshSessionCompleted" event.</param>
        private void EventBrokerWebService_refreshSessionCompleted(object sender, refreshSessionCompletedEventArgs e)
        {
            if (Trace.Active)
            { this.TWE("EventBrokerWebService_RefreshSessionCompleted", null); } 
            if (this.refreshSessionCompleted != null)
            {
                // Exceptions from subscribers of this event are reported and swallowed so the
                // completion callback never throws; the other forwarders let them propagate.
                try
                {
                    this.refreshSessionCompleted(this, e);
                }
                catch (System.Exception IgnoreIt)
                {
                    Failure.DoDevelopmentRequest(IgnoreIt);
                }
            }
            if (Trace.Active)
            { this.TWL("EventBrokerWebService_RefreshSessionCompleted", null); } 
        }

        /// <summary>
        /// Event handling method for "modifySubscriptionCompleted" event from web service.
        /// </summary>
        /// <param name="sender">Instance of web service</param>
        /// <param name="e">This parameter isn't used</param>
        private void EventBrokerWebService_modifySubscriptionCompleted(object sender, modifySubscriptionCompletedEventArgs e)
        {
            if (Trace.Active)
            { this.TWE("EventBrokerWebService_ModifySubscriptionCompleted", null); } 
            if (this.modifySubscriptionCompleted != null)
            {
                this.modifySubscriptionCompleted(this, e);
            }
            if (Trace.Active)
            { this.TWL("EventBrokerWebService_ModifySubscriptionCompleted", null); } 
        }

        /// <summary>
        /// Event handling method for "initiateSessionCompleted" event from web service.
        /// </summary>
        /// <param name="sender">Instance of web service</param>
        /// <param name="e">This parameter isn't used</param>
        private void EventBrokerWebService_initiateSessionCompleted(object sender, initiateSessionCompletedEventArgs e)
        {
            if (Trace.Active)
            { this.TWE("EventBrokerWebService_InitiateSessionCompleted", null); } 
            if (this.initiateSessionCompleted != null)
            {
                this.initiateSessionCompleted(this, e);
            }
            if (Trace.Active)
            { this.TWL("EventBrokerWebService_InitiateSessionCompleted", null); } 
        }

        /// <summary>
        /// Event handling method for "pullEventsCompleted" event from web service.
        /// </summary>
        /// <param name="sender">Instance of web service</param>
        /// <param name="e">Arguments for "pullEventsCompleted" event.</param>
        private void EventBrokerWebService_pullEventsCompleted(object sender, pullEventsCompletedEventArgs e)
        {
            if (Trace.Active)
            { this.TWE("EventBrokerWebService_PullEventsCompleted", null); } 
            if (this.pullEventsCompleted != null)
            {
                this.pullEventsCompleted(this, e);
            }
            if (Trace.Active)
            { this.TWL("EventBrokerWebService_PullEventsCompleted", null); } 
        }

        /// <summary>
        /// create authentication soap header
        /// </summary>
        /// <param name="AuthenticationStatement">authentication string of Symphonia Authentication Service</param>
        /// <returns>Returns a SoapHeaderAuthentication</returns>
        private SoapHeaderAuthentication CreateSoapHeaderAuthentication(string AuthenticationStatement)
        {
            SoapHeaderAuthentication soapHeaderAuthentication = 
                                          new SoapHeaderAuthentication(); 
            // The server reads the authentication statement under this fixed key.
            soapHeaderAuthentication.Key = "AUTHN_STATEMENT";
            soapHeaderAuthentication.Value = AuthenticationStatement;
            return soapHeaderAuthentication;
        }

        /// <summary>
        /// before every web service is called the service parameters will be prepared
        /// (Authenticationstatement, uri and so on
        /// </summary>
        private bool PrepareServiceParameter()
        {
            bool bResult = false;
            // With no selected service, one is looked up first; false means no call should be made
            // this round.
            if (this.ServiceInfo == null)
            {
                if (this.GetServiceToUse(null).Successful)
                {
                    this.SetParameter();
                    bResult = true;
                }
                else
                {
                    TW("no EventBroker service available, reconnect for this service is started");
                    bResult = false;
                }
            }
            else
            {
                SetParameter();
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Creates service parameters 
        /// </summary>
        private void SetParameter()
        {
            // Repeated before every call because a retry may have switched ServiceInfo to another
            // server.
            this.m_EventBrokerWebService.Url = this.ServiceInfo.URI;
            this.m_EventBrokerWebService.Proxy = (System.Net.IWebProxy)this.ServiceInfo.Proxy;
            this.SetConnectionPool(this.ServiceInfo.URI);

            string sAuthenticationStatement = this.AuthenticationStatement;
            // The header is set only when a statement exists; otherwise the previous header, if
            // any, stays on the proxy.
            if ( !string.IsNullOrEmpty(sAuthenticationStatement) )
            {
                this.m_EventBrokerWebService.SoapHeaderAuthenticationValue = this.CreateSoapHeaderAuthentication(sAuthenticationStatement);
            }
        }

        /// <summary>
        /// Establishes a new session within the EBS
        /// </summary>
        /// <param name="sClientIdentifier">An ID for client to identify itself, should be used when operating an architecture with multiple EBS</param>
        /// <returns>Struct returns session ID and session time (see EventBroker.wsdl)</returns>
        public SessionInitiationReply initiateSession(string sClientIdentifier)
        {
            if (Trace.Active)
            { this.TWE("InitiateSession", "ClientIdentifier = '" + sClientIdentifier + "'"); } 

            SessionInitiationReply returnReply = null;
            ServiceResultArgs result = new ServiceResultArgs(true);
            // Loops until CheckServiceInfo sets Done. The result starts as done, so a call that
            // throws nothing runs once, and a failed prepare leaves the reply null without retry.
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SessionInitiationRequest Request = new SessionInitiationRequest();
                        Request.clientIdentifier = sClientIdentifier;
                        returnReply = m_EventBrokerWebService.initiateSession(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    // CheckServiceInfo decides from the exception whether to retry, possibly on
                    // another service, or stop.
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);
            
            if (Trace.Active)
            { 
                if (returnReply != null)
                    this.TWL("InitiateSession", "SesionID: " + returnReply.sessionId + " - leaseDuration: " + returnReply.leaseDuration.ToString()); 
                else
                    this.TWL("InitiateSession", "Method failed"); 
            }
            // Null when the service was unavailable or the call failed without being retried to
            // success.
            return returnReply;
        }

        /// <summary>
        /// Establishes a new session within the EBS in an asynchronous way
        /// </summary>
        /// <param name="sClientIdentifier">An ID for client to identify itself, should be used when operating an architecture with multiple EBS</param>
        public void initiateSessionAsync(string sClientIdentifier)
        {
            if (Trace.Active)
            { this.TWE("InitiateSessionAsync", "ClientIdentifier = '" + sClientIdentifier + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SessionInitiationRequest Request = new SessionInitiationRequest();
                        Request.clientIdentifier = sClientIdentifier;
                       
                        // Only sending is retried; failures of the request itself arrive through
                        // initiateSessionCompleted.
                        m_EventBrokerWebService.initiateSessionAsync(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);
          
            if (Trace.Active)
            { this.TWL("InitateSessionAsync", null); } 
        }

        /// <summary>
        /// Modifies an existing subscription for events from an EBS. Thereby only the EventFilter could be set new.
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <param name="sSubscriptionId">ID of the subscription to be modified</param>
        /// <param name="sEventFilter">New filter criteria for events</param>
        /// <returns>Nothing or fault-exception</returns>
        public void modifySubscription(string sSessionId, string sSubscriptionId, string sEventFilter)
        {
            if (Trace.Active)
            { this.TWE("ModifySubscription", "SessionId = '" + sSessionId + "' - SubscriptionId = '" + sSubscriptionId + "' - EventFilter = '" + sEventFilter + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        ModifySubscriptionRequest Request = new ModifySubscriptionRequest();
                        Request.eventFilter = sEventFilter;
                        Request.sessionId = sSessionId;
                        Request.subscriptionId = sSubscriptionId;

                        m_EventBrokerWebService.modifySubscription(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Trace.Active)
            { this.TWL("ModifySubscription", null); } 
        }

        /// <summary>
        /// Modifies an existing subscription in an asynchronous way. Thereby only the EventFilter could be set new.
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <param name="sSubscriptionId">ID of the subscription to be modified</param>
        /// <param name="sEventFilter">New filter criteria for events</param>
        /// <returns>Nothing or fault-exception</returns>
        public void modifySubscriptionAsync(string sSessionId, string sSubscriptionId, string sEventFilter)
        {
            if (Trace.Active)
            { this.TWE("ModifySubscriptionAsync", "SessionId = '" + sSessionId + "' - SubscriptionId = '" + sSubscriptionId + "' - EventFilter = '" + sEventFilter + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        ModifySubscriptionRequest Request = new ModifySubscriptionRequest();
                        Request.eventFilter = sEventFilter;
                        Request.sessionId = sSessionId;
                        Request.subscriptionId = sSubscriptionId;
                        
                        m_EventBrokerWebService.modifySubscriptionAsync(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Trace.Active)
            { this.TWL("ModifySubscriptionAsync", null); } 
        }

        /// <summary>
        /// Refreshes an existing session running on an EBS. A refresh will reset the lease time and thus
        /// keep the session alive.
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <returns>Boolean operation success</returns>
        public bool refreshSession(string sSessionId)
        {
            if (Trace.Active)
            { this.TWE("RefreshSession", "SessionId = '" + sSessionId + "'"); } 

            SessionRefreshReply Reply = null;
            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SessionRefreshRequest Request = new SessionRefreshRequest();
                        Request.sessionId = sSessionId;

                        Reply = m_EventBrokerWebService.refreshSession(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            // A null reply from a failed or skipped call is reported as false, the same as a
            // refused refresh.
            if (Reply == null)
            {
                if (Trace.Active)
                { this.TWL("RefreshSession", false); } 
                return false;
            }

            if (Trace.Active)
            { this.TWL("RefreshSession", Reply.refreshedSuccessfully); } 
            return Reply.refreshedSuccessfully;
        }

        /// <summary>
        /// Refreshes an existing session running on an EBS in an asynchronous way. A refresh will reset the lease time and thus
        /// keep the session alive.
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <returns>Nothing or fault-exception</returns>
        public void refreshSessionAsync(string sSessionId)
        {
            if (Trace.Active)
            { this.TWE("RefreshSessionAsync", "SessionId = '" + sSessionId + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SessionRefreshRequest Request = new SessionRefreshRequest();
                        Request.sessionId = sSessionId;

                        m_EventBrokerWebService.refreshSessionAsync(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Trace.Active)
            { this.TWL("RefreshSessionAsync", null); } 
        }

        /// <summary>
        /// Subscribes for events within an EBS
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <param name="sEventClass">Class of events to be received (call Event, Registration)</param>
        /// <param name="sEventFilter">Filter criteria for events (e.g. info (XPath) contains "Registered")</param>
        /// <returns>SubscribeReply returns subscriptionId</returns>
        public string subscribe(string sSessionId, string sEventClass, string sEventFilter)
        {
            if (Trace.Active)
            { this.TWE("Subscribe", "SessionId = '" + sSessionId + "' - EventClass = '" + sEventClass + "' - EventFilter = '" + sEventFilter + "'"); } 

            SubscribeReply Reply = null;
            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SubscribeRequest Request = new SubscribeRequest();
                        Request.sessionId = sSessionId;
                        Request.eventClass = sEventClass;
                        Request.eventFilter = sEventFilter;

                        Reply = m_EventBrokerWebService.subscribe(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Reply == null)
            {
                if (Trace.Active)
                { this.TWL("Subscribe", null); } 
                return null;
            }

            if (Trace.Active)
            { this.TWL("Subscribe", Reply.subscriptionId); } 
            return Reply.subscriptionId;
        }

        /// <summary>
        /// Subscribes for events within an EBS as returned structure
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <param name="sEventClass">Class of events to be received (call Event, Registration)</param>
        /// <param name="sEventFilter">Filter criteria for events (e.g. info (XPath) contains "Registered")</param>
        /// <returns>SubscribeReply returns subscriptionId</returns>
        public SubscribeResultArgs SubscribeEx(string sSessionId, string sEventClass, string sEventFilter)
        {
            if (Trace.Active)
            { this.TWE("SubscribeEx", "SessionId = '" + sSessionId + "' - EventClass = '" + sEventClass + "' - EventFilter = '" + sEventFilter + "'"); }

            // Starts not done, unlike the other methods, so the loop repeats until a call succeeds
            // or CheckServiceInfo ends it; a false prepare leaves the loop with the result not done.
            SubscribeResultArgs result = new SubscribeResultArgs(false);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SubscribeRequest Request = new SubscribeRequest();
                        Request.sessionId = sSessionId;
                        Request.eventClass = sEventClass;
                        Request.eventFilter = sEventFilter;

                        // A successful reply replaces the result with a done one holding the
                        // subscription id.
                        result = new SubscribeResultArgs(m_EventBrokerWebService.subscribe(Request).subscriptionId);
                    }
                    else
                    {
                        break;
                    }
                }
                catch (System.Exception Ex)
                {
                    // The exception is stored first so a caller sees it when CheckServiceInfo
                    // stops retrying.
                    result.ChangeTo(Ex);
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            // Logged without the Trace.Active check; TW checks it itself, but the result's
            // ToString still runs.
            this.TWL("SubscribeEx", result);

            return result;
        }

        /// <summary>
        /// Subscribes for events within an EBS in an asynchronous way
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <param name="sEventClass">Class of events to be received (call Event, Registration)</param>
        /// <param name="sEventFilter">Filter criteria for events (e.g. info (XPath) contains "Registered")</param>
        public void subscribeAsync(string sSessionId, string sEventClass, string sEventFilter)
        {
            if (Trace.Active)
            { this.TWE("SubscribeAsync", "SessionId = '" + sSessionId + "' - EventClass = '" + sEventClass + "' - EventFilter = '" + sEventFilter + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SubscribeRequest Request = new SubscribeRequest();
                        Request.sessionId = sSessionId;
                        Request.eventClass = sEventClass;
                        Request.eventFilter = sEventFilter;

                        m_EventBrokerWebService.subscribeAsync(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            this.TWL("SubscribeAsync", null);
        }

        /// <summary>
        /// Terminates an existing session within an EBS
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not already terminated or timed out</param>
        /// <returns>SessionTerminationReply contains the SessionID</returns>
        public string terminateSession(string sSessionId)
        {
            if (Trace.Active)
            { this.TWE("TerminateSession", "SessionId = '" + sSessionId + "'"); } 

            SessionTerminationReply Reply = null;
            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SessionTerminationRequest Request = new SessionTerminationRequest();
                        Request.sessionId = sSessionId;

                        Reply = m_EventBrokerWebService.terminateSession(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            // Null when the call failed or no service was available; otherwise the server's echo
            // of the session id.
            if (Reply == null)
            {
                if (Trace.Active)
                { this.TWL("TerminateSession", null); } 
                return null;
            }

            if (Trace.Active)
            { this.TWL("TerminateSession", Reply.sessionId); } 
            return Reply.sessionId;
        }

        /// <summary>
        /// Terminates an existing session within an EBS in an asynchronous way
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not already terminated or timed out</param>
        /// <returns>Nothing or fault-exception containing error details</returns>
        public void terminateSessionAsync(string sSessionId)
        {
            if (Trace.Active)
            { this.TWE("TerminateSessionAsync", "SessionId = '" + sSessionId + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        SessionTerminationRequest Request = new SessionTerminationRequest();
                        Request.sessionId = sSessionId;

                        m_EventBrokerWebService.terminateSessionAsync(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Trace.Active)
            { this.TWL("TerminateSessionAsync", null); } 
        }

        /// <summary>
        /// Terminates subscription to events for specified session
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not already terminated or timed out</param>
        /// <param name="sSubscriptionId">ID of the subscription to be modified</param>
        /// <returns>Nothing or fault if no subscription is found for the given session and event filter</returns>
        public void unsubscribe(string sSessionId, string sSubscriptionId)
        {
            if (Trace.Active)
            { this.TWE("Unsubscribe", "SessionId = '" + sSessionId + "' - SubscriptionId = '" + sSubscriptionId + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        UnsubscribeRequest Request = new UnsubscribeRequest();
                        Request.sessionId = sSessionId;
                        Request.subscriptionId = sSubscriptionId;

                        m_EventBrokerWebService.unsubscribe(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Trace.Active)
            { this.TWL("Unsubscribe", null); } 
        }

        /// <summary>
        /// Terminates subscription to events for specified session in an asynchronous way
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not already terminated or timed out</param>
        /// <param name="sSubscriptionId">ID of the subscription to be modified</param>
        /// <returns>Nothing or fault if no subscription is found for the given session and event filter</returns>
        public void unsubscribeAsync(string sSessionId, string sSubscriptionId)
        {
            // A fresh GUID per call, passed as user state so overlapping unsubscribe calls on the
            // same proxy are told apart.
            System.Guid UserStateGuid = System.Guid.NewGuid();
            string UserState = UserStateGuid.ToString();

            if (Trace.Active)
            { this.TWE("UnsubscribeAsync", "SessionId = '" + sSessionId + "' - SubscriptionId = '" + sSubscriptionId + "' - UserState = '" + UserState + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        UnsubscribeRequest Request = new UnsubscribeRequest();
                        Request.sessionId = sSessionId;
                        Request.subscriptionId = sSubscriptionId;

                        m_EventBrokerWebService.unsubscribeAsync(Request, UserState);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Trace.Active)
            { this.TWL("UnsubscribeAsync", null); } 
        }
        #endregion Methods

        #region Properties (1)

        /// <summary>
        /// returns wwb service reference
        /// </summary>
        protected EventBroker_Service WebService
        {
            get
            {
                return m_EventBrokerWebService;
            }
        }

        #endregion Properties

        #region Additional methods

        /// <summary>
        /// Request events from the EBS
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        /// <returns>Array of events or exception with error details</returns>
        public EventDTO[] PullEvents(string sSessionId)
        {
            if(Trace.Active)
            { this.TWE("PullEvents", "SessionId = '" + sSessionId + "'"); } 

            PullEventsReply Reply = null;
            ServiceResultArgs result = new ServiceResultArgs(true);
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        PullEventsRequest Request = new PullEventsRequest();
                        Request.sessionId = sSessionId;

                        Reply = m_EventBrokerWebService.pullEvents(Request);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if (Trace.Active)
            { this.TWL("PullEvents", Reply); } 

            // Null means no reply was obtained; callers must tell it apart from an empty event
            // array.
            if (Reply == null)
            {
                return null;
            }
            
            return Reply.eventDTOs;
        }

        /// <summary>
        /// request events from the EBS in an asynchronous way
        /// </summary>
        /// <param name="sSessionId">An already established session, which is not terminated or timed out</param>
        public void PullEventsAsync(string sSessionId)
        {
            if(Trace.Active)
            { this.TWE("PullEventsAsync", "SessionId = '" + sSessionId + "'"); } 

            ServiceResultArgs result = new ServiceResultArgs(true);
            
            do
            {
                try
                {
                    if (PrepareServiceParameter() == true)
                    {
                        PullEventsRequest Request = new PullEventsRequest();
                        Request.sessionId = sSessionId;

                        // A new GUID on each attempt, since the proxy does not accept two pending
                        // calls with the same user state.
                        System.Guid UserStateGuid = System.Guid.NewGuid();
                        string UserState = UserStateGuid.ToString();

                        m_EventBrokerWebService.pullEventsAsync(Request, UserState);
                    }
                }
                catch (System.Exception Ex)
                {
                    this.CheckServiceInfo(Ex, result);
                }
            }
            while (result.Done == false);

            if(Trace.Active)
            { TW("PullEventsAsync (L) SessionId = '" + sSessionId + "'" ); } 
        }
        #endregion Additional methods

        #region ServiceMonitor methods

        #region ServiceMonitor Methods

        /// <summary>
        /// trace out very begin of web method call
        /// </summary>
        /// <param name="sName">web method name</param>
        /// <param name="sParameters">web method parameters</param>
        private void TWE(string sName, string sParameters)
        {
            // The null test is already covered by IsNullOrEmpty.
            if (sParameters == null || string.IsNullOrEmpty(sParameters))
            {
                this.TW(sName + " (E)");
            }
            else
            {
                this.TW(sName + " (E) - " + sParameters);
            }
        }
        /// <summary>
        /// trace out very end of web method call
        /// </summary>
        /// <param name="sName">web method name</param>
        /// <param name="oReturn">web method returns</param>
        private void TWL(string sName, object oReturn)
        {
            // A null return prints just the "(L)" marker; otherwise its ToString is appended.
            if (oReturn == null)
            {
                this.TW(sName + " (L)");
            }
            else
            {
                this.TW(sName + " (L) - Return = " + oReturn.ToString());
            }
        }

        /// <summary>
        /// write to diagnostics
        /// </summary>
        /// <param name="sText">text to write</param>
        private void TW(string sText)
        {
            if (!Trace.Active) { return; }
            // All trace lines of this class go under the "SYEBS" category.
            Trace.WriteLine(sText, "SYEBS");
        }
        #endregion ServiceMonitor methods
        #endregion
    } // End of class EventBrokerManagement : Service
} // End of namespace Siemens.Symphonia.Services.EventBrokerService

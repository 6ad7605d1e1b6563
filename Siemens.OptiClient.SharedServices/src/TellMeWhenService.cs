/*
 * Keeps a client-side store of "tell me when" observations, which notify the user when a contact's
 * voice or presence state changes, and keeps that store in step with a server. The constructor
 * wires connect and disconnect events. On connect, Start runs a worker thread, a task queue and a
 * background thread that executes StartServiceTask. StartServiceTask retries the server
 * connection, builds the trigger and notification lookup tables, reconciles the store with the
 * server's observations, subscribes per observed user and requests a license. The public Create,
 * Update and Delete methods convert between TellMeWhenInfo and ObservationData, call the server
 * and then refresh the store. Each store change and each met condition is queued as an event on
 * the worker thread.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.UserInfo;
using Siemens.OptiClient.ProfessionalService;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.ContactWebService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;
using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using Siemens.Symphonia.Services.TellMeWhenService;
using Siemens.Symphonia.Services.TellMeWhenWebService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using ComponentInfo = Siemens.OptiClient.Common.ComponentInfo;

namespace Siemens.OptiClient.SharedServices
{


    /// <summary>
    /// TellMeWhenService provides functionalities to handle TMW in client.
    /// </summary>
    /// Since:
    /// <summary>
    /// 3.0
    /// </summary>
    public class TellMeWhenService : Siemens.OptiClient.TellMeWhenService.TellMeWhenService
    {
        /// <summary>
        /// StartServiceTask fills this with the license it requests, and ReleaseLicense hands it
        /// back on Stopp; null means no license is held.
        /// </summary>
        private License m_license = null;
        /// <summary>
        /// The same topic serves both the observing-user subscription on the professional service's
        /// broker and the per-observed-user subscriptions on m_eventBrokerService.
        /// </summary>
        private const string TMW_SUBSCRIPTION_TOPIC = "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";
        /// <summary>
        /// Provides a second event broker through SharedServices_EventBrokerService and the contact
        /// management used on condition-met events; its Connected and Disconnected events drive
        /// subscribeForEvents and unsubscribeForEvents.
        /// </summary>
        private Siemens.OptiClient.ProfessionalService.ProfessionalService m_professionalService = null;
        /// <summary>
        /// Delegate registered with the professional service's broker; both subscribeForEvents and
        /// unsubscribeForEvents build it anew from TellMeWhenService_TmwEvent.
        /// </summary>
        private EventHandler<EventBrokerEventArgs> eventhandlerTellMeWhen = null;

        /// <summary>
        /// Broker passed to the constructor; it carries every per-observed-user subscription, and
        /// it supplies the connection events when the provider has no user presence service.
        /// </summary>
        private EventBrokerService m_eventBrokerService;
        /// <summary>
        /// Set with an "as" cast, so it is null for any other provider type, and most methods
        /// dereference it without a check; the provider passed in is expected to be a
        /// SharedServicesProvider.
        /// </summary>
        private SharedServicesProvider m_provider;
        /// <summary>
        /// A single handler instance is shared by every per-user subscription, so
        /// UnsubscribeForTmwEvent can pass the broker the very delegate that SubscribeForTmwEvent
        /// gave it.
        /// </summary>
        private EventHandler<EventBrokerEventArgs> m_TellMeWhenUpdateEvent;
        /// <summary>
        /// Server client; StartServiceTask replaces it on each connect attempt. It is null until
        /// the first attempt, so Create, Update and Delete calls made earlier end in their catch
        /// handlers.
        /// </summary>
        private TellMeWhenManagement m_TellMeWhenManagement;
        /// <summary>
        /// Maps observed user ID to the subscription ID that the broker returned. The keys stop a
        /// user from being subscribed twice, and the count decides how UnsubscribeForTmwEvent calls
        /// UnSubscribe.
        /// </summary>
        private Hashtable subscriptionTable;
        /// <summary>
        /// Runs StartServiceTask away from the caller's thread at below-normal priority; it is
        /// created in the constructor but only started in Start.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread;
        /// <summary>
        /// Exists only between Start and Stopp; while it is null, CreateTellMeWhen drops requests.
        /// </summary>
        private TaskQueue m_taskQueue;
        private const string s_tmwConditionMetEvent = "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";
        private Siemens.OptiClient.DirectoryService.DirectoryService _contactDirectoryService;

        /// <summary>
        /// Keeps the ID from the observing-user subscription, because unsubscribeForEvents has to
        /// hand it back to the broker.
        /// </summary>
        public string subscriptionID = "";

        /// <summary>
        /// Every Fire... method enqueues its event task here instead of calling listeners directly;
        /// Start starts this thread, and Stopp and Dispose shut it down.
        /// </summary>
        private WorkerThread eventHandler = new WorkerThread("SSTMW");

        /// <summary>
        /// Fetched lazily from the plugin manager. A null result is not cached, so the lookup is
        /// tried again on the next access.
        /// </summary>
        internal Siemens.OptiClient.DirectoryService.DirectoryService ContactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    _contactDirectoryService = Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(Siemens.OptiClient.DirectoryService.DirectoryService)) as Siemens.OptiClient.DirectoryService.DirectoryService;
                }
                return _contactDirectoryService;
            }
        }


        #region  User info

        /// <summary>
        /// Status item that Start adds to the provider and Stopp removes; StartServiceTask and
        /// TellMeWhenManagement_ConnectedChanged switch it between error, license-denied and normal
        /// states.
        /// </summary>
        private ComponentInfo.InfoItem m_Infoitem = new ComponentInfo.InfoItem("TellMeWhenService", ComponentInfo.ComponentStates.NotConnected, "", "");


        #endregion

        #region List of TellMeWhenInfo

        /// <summary>
        /// Local store keyed by TellMeWhenID, the server's observation ID. The dictionary is also
        /// the lock object for InsertEntry, DeleteEntry and GetTellMeWhenList.
        /// </summary>
        private Dictionary<string, TellMeWhenInfo> m_dictionaryTellMeWhen = new Dictionary<string, TellMeWhenInfo>();

        #endregion

        #region Triggers

        /// <summary>
        /// Built by InitTriggerTypesAndVAlues; conversion and GetTriggerValues compare trigger
        /// types by reference, so callers must pass back the instances that GetTriggerTypes
        /// returned.
        /// </summary>
        private TriggerType triggerTypeVoiceAvailability;
        private TriggerType triggerTypePresenceAvailability;
        /// <summary>
        /// Media trigger values; their IDs are the integers stored in
        /// ObservedMediaState.observedMediaState, written as strings.
        /// </summary>
        private TriggerValue triggerValueMediaUnknownMediaStatus;
        private TriggerValue triggerValueMediaAvailableMediaStatus;
        private TriggerValue triggerValueMediaBusyMediaStatus;
        private TriggerValue triggerValueMediaOfflineMediaStatus;
        /// <summary>
        /// Presence trigger values whose IDs depend on the deployment mode; they stay null when
        /// there is no user presence service.
        /// </summary>
        private TriggerValue triggerValuePresenceBusyPresenceStatus;
        private TriggerValue triggerValuePresenceAvailablePresenceStatus;
        private TriggerValue triggerValuePresenceBeRightBackPresenceStatus;
        private TriggerValue triggerValuePresenceUnavailablePresenceStatus;
        private TriggerValue triggerValuePresenceInMeetingPresenceStatus;
        private TriggerValue triggerValuePresenceDoNotDisturbPresenceStatus;
        /// <summary>
        /// Notification types; their IDs are the case labels used in
        /// ConvertTellMeWhenDataToObservationData and TakeActionOnTMWConditionMet.
        /// </summary>
        private TellMeWhenNotificationType tmwNotificationTypeEmail;
        private TellMeWhenNotificationType tmwNotificationTypePopup;
        private TellMeWhenNotificationType tmwNotificationTypeConnect;
        #endregion
        #region Translation captions

        /// <summary>
        /// The captions are static readonly, so each text is looked up once, when the type is first
        /// used, and does not follow later language changes.
        /// </summary>
        private static readonly string l_sDisconnectText = Lng.GetString("TellMeWhenService", "DisconnectText.Text", "Tell-Me-When Service is not connected");
        private static readonly string l_sDisconnectSolutionText = Lng.GetString("TellMeWhenService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string _licenseErrorServiceUnavailable = Lng.GetString("TellMeWhenService", "LicenseError.ServiceUnavailable.Text", "No license service available.");
        private static readonly string l_sConnectionProblemText = Lng.GetString("TellMeWhenService", "ConnectionProblemText.Text", "TellMeWhenService service has lost the connection to the PridaLor server.");
        private static readonly string l_tmwCreateCaption = Lng.GetString("TellMeWhenService", "createTmwCaption", "Create TellMeWhen");
        private static readonly string l_tmwCreateError = Lng.GetString("TellMeWhenService", "createTmwError", "server error, cannot create Tell-Me-When.");
        private static readonly string l_tmwUpdateError = Lng.GetString("TellMeWhenService", "updateTmwError", "server error, cannot update Tell-Me-When.");
        private static readonly string l_tmwDeleteError = Lng.GetString("TellMeWhenService", "deleteTmwError", "server error, cannot delete Tell-Me-When.");
        private static readonly string l_tmwConditionAlreadyMet = Lng.GetString("TellMeWhenService", "ConditionAlreadyMet", "Condition already met for this Tell-Me-When.");
        private static readonly string l_tmwDeleteInternalStoreInvalidDataError = Lng.GetString("TellMeWhenService", "deleteTmwInternalStoreInvalidDataError", "Invalid data!  Cannot delete Tell-Me-When entry.");
        private static readonly string l_tmwDeleteInternalStoreError = Lng.GetString("TellMeWhenService", "deleteTmwInternalStoreError", "Cannot delete Tell-Me-When entry.");
        private static readonly string l_tmwTriggerTypeVoiceAvailability = Lng.GetString("TellMeWhenService", "tmwTriggerTypeVoiceAvailability", "Voice Availability");
        private static readonly string l_tmwTriggerTypePresenceAvailability = Lng.GetString("TellMeWhenService", "tmwTriggerTypePresenceAvailability", "Presence Availability");
        private static readonly string l_tmwTriggerValueMediaUnknownMediaStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaUnknownMediaStatus", "Unknown");
        private static readonly string l_tmwTriggerValueMediaAvailableMediaStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaAvailableMediaStatus", "Available");
        private static readonly string l_tmwTriggerValueMediaBusyMediaStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaBusyMediaStatus", "Busy");
        private static readonly string l_tmwTriggerValueMediaOfflineMediaStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaOfflineMediaStatus", "Offline");
        private static readonly string l_tmwTriggerValueOSCPresenceAvailablePresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceAvailablePresenceStatus", "Available");
        private static readonly string l_tmwTriggerValueOSCPresenceBeRightBackPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceBeRightBackPresenceStatus", "Be right back");
        private static readonly string l_tmwTriggerValueOSCPresenceInMeetingPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceInMeetingPresenceStatus", "In meeting");
        private static readonly string l_tmwTriggerValueOSCPresenceDoNotDisturbPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceDoNotDisturbPresenceStatus", "Do not disturb");
        private static readonly string l_tmwTriggerValueOSCPresenceBusyPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceBusyPresenceStatus", "Beschäftigt");
        private static readonly string l_tmwTriggerValueOSCPresenceUnavailablePresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceUnavailablePresenceStatus", "Unavailable");
        private static readonly string l_tmwTriggerValueOCSPresenceAvailablePresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceAvailablePresenceStatus", "Available");
        private static readonly string l_tmwTriggerValueOCSPresenceBeRightBackPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceBeRightBackPresenceStatus", "Be right back");
        private static readonly string l_tmwTriggerValueOCSPresenceInMeetingPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceInMeetingPresenceStatus", "Away");
        private static readonly string l_tmwTriggerValueOCSPresenceDoNotDisturbPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceDoNotDisturbPresenceStatus", "Do not disturb");
        private static readonly string l_tmwTriggerValueOCSPresenceBusyPresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceBusyPresenceStatus", "Beschäftigt");
        private static readonly string l_tmwTriggerValueOCSPresenceUnavailablePresenceStatus = Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceUnavailablePresenceStatus", "Appear offline");
        private static readonly string l_tmwNotificationTypeEmail = Lng.GetString("TellMeWhenService", "tmwNotificationTypeEmail", "Email");
        private static readonly string l_tmwNotificationTypePopup = Lng.GetString("TellMeWhenService", "tmwNotificationTypePopup", "Popup");
        private static readonly string l_tmwNotificationTypeConnect = Lng.GetString("TellMeWhenService", "tmwNotificationTypeConnect", "Place a call");
        private static readonly string l_tmwNotificationDefaultEmailSubject = Lng.GetString("TellMeWhenService", "tmwNotificationDefaultEmailSubject", "Tmw for contact {0} ");
        private static readonly string l_tmwNotificationDefaultEmailBody = Lng.GetString("TellMeWhenService", "tmwNotificationDefaultEmailBody", "Tell me when condition met for contact {0} ");

        #endregion

        #region Lookup Tables

        /// <summary>
        /// Each table is keyed by the ID string of its entries. All four stay null until the first
        /// successful connect, so the Get... methods return null before then.
        /// </summary>
        private Hashtable triggerTypeTable;
        private Hashtable triggerValueMediaTable;
        private Hashtable triggerValuePresenceTable;
        private Hashtable tmwNotificationTypeTable;
        #endregion

        #region Contructors
        /// <summary>
        /// Builds the object in a fixed order: it wires the professional service, creates the event
        /// delegates, subscription table and store, and then hooks the provider's connection
        /// events, which start the service.
        /// </summary>
        public TellMeWhenService(Siemens.OptiClient.Plugins.Providers.Provider provider, EventBrokerService eventBrokerService, Siemens.OptiClient.ProfessionalService.ProfessionalService professionalService)
            : base(provider, "", "")
        {
            // TWE and TWL write entry and exit lines to the trace under the "SSTMW" category, and
            // only while tracing is active.
            TWE("TellMeWhenService._ctor", null);

            m_provider = provider as SharedServicesProvider;

            if (eventBrokerService != null)
            {
                // A null professionalService throws at the IsConnected check; the exception is
                // caught and traced, and construction goes on without professional-service events.
                try
                {
                    m_professionalService = professionalService;

                    // Subscribes straight away when the professional service is already connected,
                    // because the Connected handler added below only reacts to connections made
                    // later.
                    if (m_professionalService.IsConnected)
                    {
                        subscribeForEvents();
                    }

                    m_professionalService.Connected += new EventHandler(serviceWhiteboard_Connected);
                    m_professionalService.Disconnected += new EventHandler(serviceWhiteboard_Disconnected);
                }
                catch (Exception ex)
                {
                    TWE("unexpected exception during create ODCRulesEventsToRemoteControlEventsBridge", ex.Message);
                }
            }

            // initialize all the event delegates for TellMeWhen
            CreateEventDelegates();

            // table containing info about all tell me when's which are registered for on the server
            subscriptionTable = new Hashtable();

            // init tell me when store
            InitTellMeWhenStore();

            try
            {
                // assign members
                m_provider = provider as SharedServicesProvider;
                m_eventBrokerService = eventBrokerService;

                // link handler for tellmewhen updates
                m_TellMeWhenUpdateEvent = new EventHandler<EventBrokerEventArgs>(EventBroker__TellMeWhenEvent);

                // Only created here; Start runs it once the provider reports a connection.
                m_StartDelegateThread = new StartDelegateThread("TellMeWhenServiceStartDelegateThread", ThreadPriority.BelowNormal, 7700, new MethodDelegate(this.StartServiceTask), null);
                // register to events
                if (m_provider.UserPresenceService != null)
                {
                    m_provider.UserPresenceService.Connected += new EventHandler(Provider_Connected);
                    m_provider.UserPresenceService.Disconnected += new EventHandler(Provider_Disconnected);

                }
                else
                {
                    m_eventBrokerService.Connected += new EventHandler(Provider_Connected);
                    m_eventBrokerService.Disconnected += new EventHandler(Provider_Disconnected);
                }
            }
            catch (Exception ex)
            {
                // Any failure here, such as a null m_provider, is reported through
                // Failure.DoException, and construction still finishes.
                Failure.DoException(ex);
            }
            TWL("TellMeWhenService._ctor", null);
        }
        #endregion

        #region Service control
        /// <summary>
        /// Runs on each provider connect. It adds the status item, starts the event worker and the
        /// background start thread, and creates the task queue only when none exists yet.
        /// </summary>
        void Start()
        {
            TWE("Start", "");
            m_provider.AddInfoItem(m_Infoitem);
            //start thread for event handling
            eventHandler.Start();
            m_StartDelegateThread.Start();
            //create task queue for creating tell me when entries
            if (m_taskQueue == null)
            {
                // The queue serialises CreateTellMeWhenTask calls away from callers of
                // CreateTellMeWhen.
                m_taskQueue = new TaskQueue("CreateTellMeWhenTaskQueue", 10);
                m_taskQueue.Start();
            }
            TWL("Start", null);
        }

        /// <summary>
        /// Undoes Start on each provider disconnect. It releases the license, stops the start
        /// thread, shuts down the event worker and disposes the task queue. The store is kept, and
        /// the next InitService reconciles it with the server.
        /// </summary>
        void Stopp()
        {
            TWE("Stopp-->", "");


            m_provider.RemoveInfoItem(m_Infoitem);
            ReleaseLicense();
            m_StartDelegateThread.Stop();
            //stop thread for event handling
            eventHandler.Shutdown();
            //stop the worker thread
            if (m_taskQueue != null)
            {
                m_taskQueue.Stop();
                m_taskQueue.Dispose();
                m_taskQueue = null;
            }
            //clear the table containing info about all registered subscriptions
            subscriptionTable.Clear();

            TWL("Stopp<--", null);
        }

        #endregion Service control

        #region Events

        /// <summary>
        /// Marks the service disconnected before Stopp tears it down.
        /// </summary>
        private void Provider_Disconnected(object sender, EventArgs e)
        {
            TWE("Provider_Disconnected", "");
            base.IsConnected = false;
            Stopp();
            TWL("Provider_Disconnected", null);
        }

        private void Provider_Connected(object sender, EventArgs e)
        {
            TWE("Provider_Connected", "");
            Start();
            TWL("Provider_Connected", null);
        }
        #endregion Events
        #region TMW Event handling
        private void serviceWhiteboard_Connected(object sender, EventArgs e)
        {
            subscribeForEvents();
        }

        private void serviceWhiteboard_Disconnected(object sender, EventArgs e)
        {
            unsubscribeForEvents();
        }

        /// <summary>
        /// Subscribes to condition-met events for observations owned by the current user, through
        /// the professional service's broker; it does nothing but trace when that service or its
        /// broker is unavailable.
        /// </summary>
        private void subscribeForEvents()
        {
            if (m_professionalService != null && m_professionalService.IsConnected)
            {
                object eventBrokerService = m_professionalService.SharedServices_EventBrokerService;
                if (eventBrokerService is EventBrokerService)
                {
                    EventBrokerService eventBroker = (EventBrokerService)eventBrokerService;
                    string userID = m_provider.Parameters.Connection.SymUserId;

                    // Filters on the observing user; for a user ID "u1" the filter is
                    // ObservingUser = 'u1'.
                    string filter = "ObservingUser = '" + userID + "'";

                    if (eventhandlerTellMeWhen != null)
                    {
                        eventhandlerTellMeWhen = null;
                    }

                    eventhandlerTellMeWhen = new EventHandler<EventBrokerEventArgs>(this.TellMeWhenService_TmwEvent);
                    // The returned ID is kept because unsubscribeForEvents needs it.
                    subscriptionID = eventBroker.Subscribe(TMW_SUBSCRIPTION_TOPIC, filter, eventhandlerTellMeWhen);
                }
                else
                {
                    TW("Unable to subscribe for changes on own presence status.");
                }
            }
            else
            {
                TW("Unable to subscribe for TMW events. Professional service is not ready");
            }
        }

        /// <summary>
        /// Mirrors subscribeForEvents and removes the observing-user subscription by the stored
        /// subscriptionID.
        /// </summary>
        private void unsubscribeForEvents()
        {
            if (m_professionalService != null && m_professionalService.IsConnected)
            {
                object eventBrokerService = m_professionalService.SharedServices_EventBrokerService;
                if (eventBrokerService is EventBrokerService)
                {
                    EventBrokerService eventBroker = (EventBrokerService)eventBrokerService;

                    if (eventhandlerTellMeWhen != null)
                    {
                        eventhandlerTellMeWhen = null;
                    }

                    // Delegates built from the same instance method on the same object compare
                    // equal, so this new one matches the delegate that Subscribe received.
                    eventhandlerTellMeWhen = new EventHandler<EventBrokerEventArgs>(this.TellMeWhenService_TmwEvent);

                    eventBroker.UnSubscribe(subscriptionID, TMW_SUBSCRIPTION_TOPIC, eventhandlerTellMeWhen, true);
                }
                else
                {
                    TW("Unable to subscribe for changes on own presence status.");
                }
            }
            else
            {
                TW("Unable to subscribe for TMW events. Professional service is not ready");
            }
        }

        #endregion
        #region TMW Event handling

        #region TellMeWhen events
        /// <summary>
        /// Handler for the observing-user subscription. It forwards only TmwConditionMetEvent
        /// payloads with a non-empty eventCause, and reports any exception through
        /// Failure.DoDevelopmentRequest so that the broker's callback does not see it.
        /// </summary>
        private void TellMeWhenService_TmwEvent(object sender, EventBrokerEventArgs e)
        {
            TW("Received a TmwConditionMet event, check the type of event and forward it.");
            if (e != null)
            {
                try
                {
                    EventDTO eventDTO = e.EventDto as EventDTO;
                    string eventCause = null;

                    if (e.EventDto is Symphonia.Services.EventBrokerWebService.TmwConditionMetEvent)
                    {
                        TmwConditionMetEvent tmwConditionMetEvent = e.EventDto as TmwConditionMetEvent;
                        eventCause = tmwConditionMetEvent.eventCause;
                        if (!string.IsNullOrEmpty(eventCause))
                        {
                            TellMeWhenService_ObservationConditionMet(tmwConditionMetEvent);
                        }
                    }
                }
                catch (Exception exc)
                {
                    Failure.DoDevelopmentRequest(exc);
                }
            }
        }


        /// <summary>
        /// Builds a transient TellMeWhenInfo from the event and raises the UI notification; it
        /// neither reads nor changes the store.
        /// </summary>
        private void TellMeWhenService_ObservationConditionMet(TmwConditionMetEvent e)
        {
            if (e != null)
            {
                // Runs outside the try, so a failing contact lookup is caught by
                // TellMeWhenService_TmwEvent instead.
                Contact observedContact = m_provider.ContactDirectoryService.GetContactByUserId(e.observedUser);
                try
                {
                    string observedUser = null;
                    string eventCause = null;
                    string observationId = null;
                    TmwConditionMetEvent tmwConditionMetEvent = e;
                    if (tmwConditionMetEvent != null)
                    {
                        eventCause = tmwConditionMetEvent.eventCause;
                        observationId = tmwConditionMetEvent.observationId;
                        observedUser = tmwConditionMetEvent.observedUser;
                    }


                    // get contact from professinalService
                    if (m_professionalService != null)
                    {

                        Symphonia.Services.ContactService.IContactManagement contactManagement = m_professionalService.ContactManagement;
                        if (contactManagement != null)
                        {
                            if (contactManagement.IsConnected)
                            {
                                BasicContactDTO[] observedContacts = contactManagement.FindContactBySymUser(observedUser, 1);
                            }
                        }
                    }
                    // All three event fields must be present, or no notification is raised.
                    if ((observedUser != null) && (eventCause != null) && (observationId != null))
                    {

                        // create new TellMeWhenInfo
                        TellMeWhenInfo tellMeWhenInfo = new TellMeWhenInfo();
                        tellMeWhenInfo.ObservingUserID = tmwConditionMetEvent.observationId;
                        tellMeWhenInfo.ContactInfo = observedContact;
                        if (tellMeWhenInfo != null && observationId != null)
                        {
                            // The comparison is exact and case-sensitive, so only the cause text
                            // "Time expired" suppresses the UI event here.
                            if (!eventCause.Equals("Time expired"))
                            {
                                // event should be fired for UI
                                FireNotificationTriggeredEvent(tellMeWhenInfo);
                            }
                        }
                    }

                }
                catch (Exception exc)
                {
                    Failure.DoDevelopmentRequest(exc);
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Rebuilds every lookup table from scratch on each successful connect. Hashtable.Add
        /// throws on a duplicate key, so IDs must be distinct within each table, though they may
        /// repeat across tables.
        /// </summary>
        private void InitTriggerTypesAndVAlues()
        {
            TWE("InitTriggerTypesAndValues", null);

            // initialize lookup tables
            triggerTypeTable = new Hashtable();
            triggerValueMediaTable = new Hashtable();
            triggerValuePresenceTable = new Hashtable();
            tmwNotificationTypeTable = new Hashtable();

            // create and add TriggerType objects
            triggerTypeVoiceAvailability = new TriggerType("0", l_tmwTriggerTypeVoiceAvailability);
            // Media and presence values live in separate tables, so the media "2" and the
            // PridaLor presence "2" do not collide.
            triggerTypeTable.Add(triggerTypeVoiceAvailability.ID, triggerTypeVoiceAvailability);

            triggerTypePresenceAvailability = new TriggerType("1", l_tmwTriggerTypePresenceAvailability);
            triggerTypeTable.Add(triggerTypePresenceAvailability.ID, triggerTypePresenceAvailability);

            // create and add TriggerValue objects
            triggerValueMediaUnknownMediaStatus = new TriggerValue("0", l_tmwTriggerValueMediaUnknownMediaStatus);
            triggerValueMediaAvailableMediaStatus = new TriggerValue("1", l_tmwTriggerValueMediaAvailableMediaStatus);
            triggerValueMediaBusyMediaStatus = new TriggerValue("2", l_tmwTriggerValueMediaBusyMediaStatus);
            triggerValueMediaOfflineMediaStatus = new TriggerValue("3", l_tmwTriggerValueMediaOfflineMediaStatus);

            triggerValueMediaTable.Add(triggerValueMediaUnknownMediaStatus.ID, triggerValueMediaUnknownMediaStatus);
            triggerValueMediaTable.Add(triggerValueMediaAvailableMediaStatus.ID, triggerValueMediaAvailableMediaStatus);
            triggerValueMediaTable.Add(triggerValueMediaBusyMediaStatus.ID, triggerValueMediaBusyMediaStatus);
            triggerValueMediaTable.Add(triggerValueMediaOfflineMediaStatus.ID, triggerValueMediaOfflineMediaStatus);

            // Presence IDs differ by deployment mode. PridaLor and SoftPhone use the small codes,
            // and MsOcs uses the codes in the 3500 to 18500 range. The IDs must match what the
            // server sends in observedUserState.
            // Without a user presence service no presence trigger values are set up.
            DeploymentMode deploymentMode = m_provider.UserPresenceService != null ? m_provider.UserPresenceService.DeploymentMode : default(DeploymentMode);
            if (m_provider.UserPresenceService != null) switch (deploymentMode)
            {
                // Both modes share one set of presence IDs.
                case DeploymentMode.PridaLor:
                case DeploymentMode.SoftPhone:
                    {
                        triggerValuePresenceAvailablePresenceStatus = new TriggerValue("10", l_tmwTriggerValueOSCPresenceAvailablePresenceStatus);
                        triggerValuePresenceBeRightBackPresenceStatus = new TriggerValue("2", l_tmwTriggerValueOSCPresenceBeRightBackPresenceStatus);
                        triggerValuePresenceInMeetingPresenceStatus = new TriggerValue("5", l_tmwTriggerValueOSCPresenceInMeetingPresenceStatus);
                        triggerValuePresenceDoNotDisturbPresenceStatus = new TriggerValue("1", l_tmwTriggerValueOSCPresenceDoNotDisturbPresenceStatus);
                        triggerValuePresenceBusyPresenceStatus = new TriggerValue("4", l_tmwTriggerValueOSCPresenceBusyPresenceStatus);
                        triggerValuePresenceUnavailablePresenceStatus = new TriggerValue("3", l_tmwTriggerValueOSCPresenceUnavailablePresenceStatus);
                        break;
                    }
                case DeploymentMode.MsOcs:
                    {
                        triggerValuePresenceAvailablePresenceStatus = new TriggerValue("3500", l_tmwTriggerValueOCSPresenceAvailablePresenceStatus);
                        triggerValuePresenceBeRightBackPresenceStatus = new TriggerValue("12500", l_tmwTriggerValueOCSPresenceBeRightBackPresenceStatus);
                        triggerValuePresenceInMeetingPresenceStatus = new TriggerValue("15500", l_tmwTriggerValueOCSPresenceInMeetingPresenceStatus);
                        triggerValuePresenceDoNotDisturbPresenceStatus = new TriggerValue("9500", l_tmwTriggerValueOCSPresenceDoNotDisturbPresenceStatus);
                        triggerValuePresenceBusyPresenceStatus = new TriggerValue("6500", l_tmwTriggerValueOCSPresenceBusyPresenceStatus);
                        triggerValuePresenceUnavailablePresenceStatus = new TriggerValue("18500", l_tmwTriggerValueOCSPresenceUnavailablePresenceStatus);
                        break;
                    }
                // This mode and any unknown mode leave the presence fields unassigned and only
                // report the problem.
                case DeploymentMode.Avaya:
                    {
                        Failure.DoDevelopmentRequest("unsupported deployment mode: " + m_provider.UserPresenceService.DeploymentMode.ToString());
                        break;
                    }
                default:
                    {
                        Failure.DoDevelopmentRequest("unknown deployment mode: " + m_provider.UserPresenceService.DeploymentMode.ToString());
                        break;
                    }
            }

            // Registers the six presence values that the chosen mode assigned, keyed by their IDs.
            if (m_provider.UserPresenceService != null)
            {
                triggerValuePresenceTable.Add(triggerValuePresenceAvailablePresenceStatus.ID, triggerValuePresenceAvailablePresenceStatus);
                triggerValuePresenceTable.Add(triggerValuePresenceDoNotDisturbPresenceStatus.ID, triggerValuePresenceDoNotDisturbPresenceStatus);
                triggerValuePresenceTable.Add(triggerValuePresenceBeRightBackPresenceStatus.ID, triggerValuePresenceBeRightBackPresenceStatus);
                triggerValuePresenceTable.Add(triggerValuePresenceBusyPresenceStatus.ID, triggerValuePresenceBusyPresenceStatus);
                triggerValuePresenceTable.Add(triggerValuePresenceInMeetingPresenceStatus.ID, triggerValuePresenceInMeetingPresenceStatus);
                triggerValuePresenceTable.Add(triggerValuePresenceUnavailablePresenceStatus.ID, triggerValuePresenceUnavailablePresenceStatus);
            }

            // create and add TellMeWhenNotificationType objects
            tmwNotificationTypeEmail = new TellMeWhenNotificationType("1", l_tmwNotificationTypeEmail);
            tmwNotificationTypePopup = new TellMeWhenNotificationType("3", l_tmwNotificationTypePopup);
            tmwNotificationTypeConnect = new TellMeWhenNotificationType("4", l_tmwNotificationTypeConnect);

            tmwNotificationTypeTable.Add(tmwNotificationTypeEmail.ID, tmwNotificationTypeEmail);
            tmwNotificationTypeTable.Add(tmwNotificationTypePopup.ID, tmwNotificationTypePopup);
            tmwNotificationTypeTable.Add(tmwNotificationTypeConnect.ID, tmwNotificationTypeConnect);
            TWL("InitTriggerTypesAndValues", null);
        }
        #region Connection handling

        /// <summary>
        /// Body of the background start thread. It loops until the server client starts or the
        /// provider stops wanting a connection, and after a successful start it builds the lookup
        /// tables, loads the store and checks the license.
        /// </summary>
        private void StartServiceTask()
        {
            TWE("StartServiceTask", null);
            try
            {
                if (m_provider != null)
                {
                    ServiceResultArgs result;
                    // attempts grows by one after each failure, which widens the random reconnect
                    // delay.
                    int attempts = 1;
                    int delayMin = 3000;
                    int delayMax = 60000;
                    Random random = new Random();

                    do
                    {
                        // connect/initialize once again
                        m_TellMeWhenManagement = null;
                        // Each attempt uses a fresh client, so a partly initialised one from a
                        // failed attempt is never reused.
                        m_TellMeWhenManagement = new TellMeWhenManagement();
                        result = m_TellMeWhenManagement.Start(
                            m_provider.Parameters.Connection.Server,
                            m_provider.Parameters.Connection.Port,
                            m_provider.Parameters.Connection.Userid,
                            m_provider.Parameters.Connection.PasswordDecrypt,
                            m_provider.Parameters.Connection.UseHttps,
                            m_provider.Parameters.Connection.UseStandardProxy,
                            m_provider.Parameters.Connection.SingleSignOn);

                        // no success please wait some time!
                        if (!result.Successful)
                        {
                            // When the provider does not keep the connection, a single failure
                            // ends the loop, and the loop condition below would stop it anyway.
                            if (!m_provider.KeepConnected)
                                break;

                            // Delay equals attempts times 3000 ms times a random factor in [0,1).
                            // On attempt 1 it lies in 0 to 2999 ms, and on attempt 30 it can reach
                            // 89999 ms, which is capped to 60000 on the next line.
                            int delayTime = (int)(attempts++ * delayMin * random.NextDouble());
                            if (delayTime > delayMax)
                                delayTime = delayMax; // max 1 minutes between

                            m_Infoitem.ChangeTo(ComponentInfo.ComponentStates.Error, l_sDisconnectText, l_sDisconnectSolutionText);


                            TW("delayTime for reconnect = " + delayTime.ToString());

                            // The client gets one tenth of the delay; for a 45000 ms delay,
                            // WaitingForReconnect receives 4500.
                            int waitTime = delayTime / 10; // wait one tenth of the reconnect dealy to inform server about reconnect
                            m_TellMeWhenManagement.WaitingForReconnect(waitTime);

                        }
                    }
                    while ((m_provider.KeepConnected) && (!result.Successful));

                    // successful stop handling
                    if (result.Successful)
                    {
                        // The handler is attached only after a successful start, so the status
                        // item tracks later connection changes of this client.
                        m_TellMeWhenManagement.ConnectedChanged += new EventHandler(TellMeWhenManagement_ConnectedChanged);
                        // Tables must exist before InitService, because converting server
                        // observations looks values up in them.
                        InitTriggerTypesAndVAlues();
                        InitService();

                        ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
                        if (licenseService == null)
                        {
                            m_Infoitem.ChangeTo(ComponentInfo.ComponentStates.LicenseDeny, _licenseErrorServiceUnavailable);

                            if (Trace.Active)
                            {
                                TW("Tell me when service StartServiceTask() (L) - could't find license service");
                            }
                        }
                        else
                        {
                            // The license is requested by the service's full type name; a granted
                            // license counts only when it is active and its expiry date is today
                            // or later.
                            m_license = licenseService.RequestLicense("Siemens.OptiClient.SharedServices.TellMeWhenService");

                            if (m_license == null)
                            {
                                if (Trace.Active)
                                {
                                    m_Infoitem.ChangeTo(ComponentInfo.ComponentStates.LicenseDeny, _licenseErrorServiceUnavailable);


                                    TW("TellMeWhenService.InitializeServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.SharedServices.TellMeWhenService) == null");
                                }
                            }
                            else
                            {
                                // valid license
                                if (m_license.State == LicenseState.Active)
                                {
                                    if (m_license.ExpireDate >= DateTime.Now.Date)
                                    {
                                        LicenseTellMeWhen = true; // valid license
                                    }
                                }
                            }
                        }
                        // The status item is reset and the service is flagged as connected
                        // whatever the license outcome was; only LicenseTellMeWhen reflects the
                        // license.
                        m_Infoitem.ChangeTo(ComponentInfo.ComponentStates.NotConnected, "", "");
                        base.IsConnected = true;
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }

            catch (Exception ex)
            {
                if (TraceActive)
                {
                    Failure.DoStackTrace(ex);
                }
            }

            // Write memory consumption info (for debug build)
            SystemInfo3.LogMemoryUsage("TellMeWhenService started");
            Runtime.Application.MinimizeFootprint();
            TWL("StartServiceTask", null);
        }


        /// <summary>
        /// Switches the status item between normal and connection-problem states as the server
        /// client's connection changes.
        /// </summary>
        void TellMeWhenManagement_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_TellMeWhenManagement.Connected)
            {
                m_Infoitem.ChangeTo(ComponentInfo.ComponentStates.NotConnected);

            }
            else
            {
                m_Infoitem.ChangeTo(ComponentInfo.ComponentStates.Error, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

        /// <summary>
        /// Hands the held license back to the license service and clears m_license; it returns
        /// early when no license is held or no license service is found, and in the latter case
        /// m_license is kept.
        /// </summary>
        public void ReleaseLicense()
        {
            if (Trace.Active)
            {
                TW("TellMeWhenService.ReleaseLicense (E)");
            }
            if (m_license == null)
            {
                if (Trace.Active)
                {
                    TW("TellMeWhenService.ReleaseLicense (L) - no license requested");
                }
                return;
            }
            ILicenseService licenseService = Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService;
            if (licenseService == null)
            {
                if (Trace.Active)
                {
                    TW("TellMeWhenService.ReleaseLicense (L) - could't find license service");
                }
                return;
            }
            licenseService.ReleaseLicense(m_license);
            m_license = null;
            if (Trace.Active)
            {
                TW("TellMeWhenService.ReleaseLicense (L) - license released");
            }
        }
        #endregion

        /// <summary>
        /// Escapes a value that is placed inside a quoted filter expression.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // Doubles each single quote so that the value cannot close the quoted filter literal;
            // "a'b" becomes "a''b", and null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Creates a subscription on the Server for the observedUser
        /// </summary>
        /// <param name="observedUser"></param>
        private void SubscribeForTmwEvent(string observedUser)
        {
            TWE("SubscribeForTmwEvent", "ObservedUser = '" + observedUser + "'");
            try
            {
                if (!subscriptionTable.ContainsKey(observedUser))
                {
                    //create a filter
                    string filter = "ObservedUser IN ('" + EscapeFilterValue(observedUser) + "')";

                    string subscriptionId = m_eventBrokerService.Subscribe(TMW_SUBSCRIPTION_TOPIC, filter, m_TellMeWhenUpdateEvent);

                    subscriptionTable.Add(observedUser, subscriptionId);
                }
            }
            catch (Exception exception)
            {
                if (TraceActive)
                {
                    TW("SubscribeForTMWEvent exception: " + exception.Message + "\n\n" + exception.StackTrace);
                }
            }
            TWL("SubscribeForTmwEvent", null);
        }

        /// <summary>
        /// Removes the corresponding subscription on the Server for the observedUser.
        /// </summary>
        /// <param name="observedUser"></param>
        private void UnsubscribeForTmwEvent(string observedUser)
        {
            TWE("UnsubscribeForTmwEvent", "ObservedUser = '" + observedUser + "'");
            try
            {
                string subscriptionId = (string)subscriptionTable[observedUser];

                string filter = "ObservedUser IN ('" + EscapeFilterValue(observedUser) + "')";

                string subscriptionKey = TMW_SUBSCRIPTION_TOPIC + "|" + filter;

                subscriptionTable.Remove(observedUser);

                m_eventBrokerService.RemoveRegisteredSubscriptionsKey(subscriptionKey);

                // A null ID means the user was never subscribed through this table; only the
                // registered key is removed then.
                if (subscriptionId != null)
                {
                    //unsubscribe from the server only if there are no more user subscribed for ObservatonConditionInfo events.
                    if (subscriptionTable.Count == 0)
                    {
                        m_eventBrokerService.UnSubscribe(subscriptionId, TMW_SUBSCRIPTION_TOPIC, m_TellMeWhenUpdateEvent, true);
                    }
                    else
                    {
                        m_eventBrokerService.UnSubscribe(subscriptionId, TMW_SUBSCRIPTION_TOPIC, m_TellMeWhenUpdateEvent, false);
                    }
                }
            }
            catch (Exception exception)
            {
                if (TraceActive)
                {
                    TW("UnSubscribeForTMWEvent exception: " + exception.Message + "\n\n" + exception.StackTrace);
                }
            }
            TWL("UnsubscribeForTmwEvent", null);
        }

        #region Service&Interface Methods
        /// <summary>
        /// gets a list of TMW from Symphonia and Inits the Store, also subscribes for the events, is invoked for reconnects .
        /// </summary>
        private void InitService()
        {
            TWE("InitService", null);

            // get TellMeWhenList From Symphonia
            GetTellMeWhenListFromSymphoniaAndUpdateHashTable();

            TWL("InitService", null);
        }
        /// <summary>
        /// gets a List of TellMeWhenData from the server and correspondingly updates the local Store after performing the nevessary notifications. 
        /// also removes the unwanted subscriptions if any.(although should not happen if we are implementing correctly.
        /// </summary>
        private void GetTellMeWhenListFromSymphoniaAndUpdateHashTable()
        {
            TWE("GetTellMeWhenListFromSymphoniaAndUpdateHashTable", null);
            try
            {
                ObservingUser o = new ObservingUser();
                o.observingUser = m_provider.Parameters.Connection.SymUserId;
                ObservationData[] allUsersNotifications = m_TellMeWhenManagement.GetObservations(o);

                // A copy tracks the IDs that have not been seen yet; deleting from the live
                // dictionary while enumerating it would throw.
                Dictionary<string, TellMeWhenInfo> tellMeWhenIDDictionaryCopy = new Dictionary<string, TellMeWhenInfo>(m_dictionaryTellMeWhen);

                //add all Tmw or update existing TMW notifications
                foreach (ObservationData observationData in allUsersNotifications)
                {
                    // Upserts the entry and raises an added or updated event. An exception here
                    // ends the loop, and the leftover deletions are then skipped.
                    AddEntry(ConvertObservationDataTOTellMeWhenInfo(observationData));
                    SubscribeForTmwEvent(observationData.observedUser.observedUser);
                    if (tellMeWhenIDDictionaryCopy.ContainsKey(observationData.observationId.observationId))
                    {
                        tellMeWhenIDDictionaryCopy.Remove(observationData.observationId.observationId);

                    }
                }

                // remove the ones which was not there
                foreach (TellMeWhenInfo tellMeWhenInfoToBeDeleted in tellMeWhenIDDictionaryCopy.Values)
                {
                    if (tellMeWhenInfoToBeDeleted != null)
                    {
                        DeleteEntry(tellMeWhenInfoToBeDeleted.TellMeWhenID);
                    }
                }




            }
            catch (Exception ex)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.GetTellMeWhenListFromSymphoniaAndUpdateHashTable  exception: " + ex.Message + "\n\n" + ex.StackTrace);

                }
            }
            TWL("GetTellMeWhenListFromSymphoniaAndUpdateHashTable", null);


        }
        /// <summary>
        /// converts the passed webservice oof symphonia into the proxy object
        /// </summary>
        /// <param name="obsData"></param>
        /// <returns></returns>
        private TellMeWhenInfo ConvertObservationDataTOTellMeWhenInfo(ObservationData obsData)
        {

            TellMeWhenInfo tellMeWhenInfo = new TellMeWhenInfo();

            //Media
            if (obsData.observedMediaState != null)
            {
                // Only media type 0 maps to voice availability; any other media type leaves the
                // trigger unset unless a presence state follows.
                if (obsData.observedMediaState.observedMediaType == 0)
                {
                    tellMeWhenInfo.TriggerType = triggerTypeVoiceAvailability;
                    tellMeWhenInfo.TriggerValue = (TriggerValue)triggerValueMediaTable[obsData.observedMediaState.observedMediaState.ToString()];
                }

            }

            //Presence
            if (obsData.observedUserState != null)
            {
                // A non-zero presence state takes precedence, because it is assigned after the
                // media fields.
                if (obsData.observedUserState.observedUserState != 0)
                {
                    tellMeWhenInfo.TriggerType = triggerTypePresenceAvailability;
                    tellMeWhenInfo.TriggerValue = (TriggerValue)triggerValuePresenceTable[obsData.observedUserState.observedUserState.ToString()];
                }

            }

            //contact UserID
            tellMeWhenInfo.ContactUserID = obsData.observedUser.observedUser;

            //date Time
            try
            {
                if (obsData.expiryDateTime != null)
                {
                    // DateTime.Parse uses the current culture; a failed parse is traced and leaves
                    // NotificationExpiryDateTime at its default.
                    DateTime time = DateTime.Parse(obsData.expiryDateTime);
                    DateTime utcTime = DateTime.UtcNow;
                    tellMeWhenInfo.NotificationExpiryDateTime = time;
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.ConvertObservationDataTOTellMeWhenInfo  exception while datetime conversion from tell me when service: " + exc.Message + "\n\n" + exc.StackTrace);
                }
            }

            // A notification type with no table entry yields null, while a missing
            // notificationType object throws to the caller.
            tellMeWhenInfo.NotificationType = (TellMeWhenNotificationType)tmwNotificationTypeTable[obsData.notificationType.notificationType.ToString()];

            tellMeWhenInfo.ObservingUserID = obsData.observingUser.observingUser;

            tellMeWhenInfo.TellMeWhenID = obsData.observationId.observationId;


            if (tellMeWhenInfo.ContactUserID != null && tellMeWhenInfo.ContactUserID != string.Empty)
            {

                // Only the first search result is taken, and the search is limited to one hit. An
                // empty result, or a missing directory service, leaves ContactInfo unset.
                IList<Contact> lstContact = this.ContactDirectoryService != null ? this.ContactDirectoryService.SearchByUserId(tellMeWhenInfo.ContactUserID, 1, false) : null;

                if (lstContact != null && lstContact.Count > 0)
                    tellMeWhenInfo.ContactInfo = lstContact[0];

            }
            return tellMeWhenInfo;

        }
        /// <summary>
        /// converts the passed proxy object into a webservice object for symphonia
        /// </summary>
        /// <param name="tellMeWhenInfo"></param>
        /// <returns></returns>
        private ObservationData ConvertTellMeWhenDataToObservationData(TellMeWhenInfo tellMeWhenInfo)
        {
            ObservationData observationData = new ObservationData();


            ExpiryTime eTime = new ExpiryTime();
            // Expiry goes in whole minutes, with the fraction cut off, so 90.5 minutes gives 90.
            // Exactly 1440 is kept, while 1441 or any negative span gives -1.
            eTime.expiryTime = (long)tellMeWhenInfo.SetTMWExpiry.TotalMinutes;
            if ((tellMeWhenInfo.SetTMWExpiry.TotalMinutes > 1440) || (tellMeWhenInfo.SetTMWExpiry.Ticks <= -1))
            {
                eTime.expiryTime = -1;
            }
            observationData.expiryTime = eTime;


            NotificationType notType = new NotificationType();
            // int.Parse throws for a non-numeric ID, which the calling method's catch then
            // handles.
            notType.notificationType = int.Parse(tellMeWhenInfo.NotificationType.ID);
            observationData.notificationType = notType;

            //Media
            ObservedMediaState obsMState = new ObservedMediaState();
            // The reference comparison means only the instance built by InitTriggerTypesAndVAlues
            // selects this branch; a trigger type matching neither branch leaves both state fields
            // unset.
            if (tellMeWhenInfo.TriggerType == triggerTypeVoiceAvailability)
            {
                obsMState.observedMediaType = int.Parse(triggerTypeVoiceAvailability.ID);
                obsMState.observedMediaState = int.Parse(tellMeWhenInfo.TriggerValue.ID);
                observationData.observedUserState = null;
                observationData.observedMediaState = obsMState;

            }

            //Presence
            if (tellMeWhenInfo.TriggerType == triggerTypePresenceAvailability)
            {
                observationData.observedMediaState = null;
                ObservedUserState obsUState = new ObservedUserState();
                obsUState.observedUserState = int.Parse(tellMeWhenInfo.TriggerValue.ID);
                observationData.observedUserState = obsUState;
            }

            //contact UserID
            string symUserId = "SymUserId";
            ObservedUser oUser = new ObservedUser();
            // The observed user is taken from the contact's "SymUserId" custom field, not from
            // ContactUserID.
            oUser.observedUser = (tellMeWhenInfo.ContactInfo.CustomFields)[symUserId];
            observationData.observedUser = oUser;

            ObservingUser obserUser = new ObservingUser();
            obserUser.observingUser = m_provider.Parameters.Connection.SymUserId;
            observationData.observingUser = obserUser;

            ObservationId obsId = new ObservationId();
            obsId.observationId = tellMeWhenInfo.TellMeWhenID;
            observationData.observationId = obsId;


            switch (tellMeWhenInfo.NotificationType.ID)
            {
                // For type "1" the mail text is generated from the default captions, and the
                // caller's EmailBody and EmailSubject are ignored.
                case "1":
                    // e mail
                    string emailBody = string.Format(l_tmwNotificationDefaultEmailBody, (tellMeWhenInfo.ContactInfo.CustomFields)[symUserId]);
                    string emailSubject = string.Format(l_tmwNotificationDefaultEmailSubject, (tellMeWhenInfo.ContactInfo.CustomFields)[symUserId]);

                    // Subjects are cut to 128 characters, so a 140-character subject keeps its
                    // first 128.
                    if (emailSubject != null && emailSubject.Length > 128)
                    {
                        emailSubject = emailSubject.Remove(128);
                    }

                    observationData.mailSubject = emailSubject;

                    // Bodies are cut to 255 characters.
                    if (emailBody != null && emailBody.Length > 255)
                    {
                        emailBody = emailBody.Remove(255);
                    }

                    observationData.mailBody = emailBody;

                    break;
                // Popup and call types pass the caller's own EmailBody and EmailSubject through
                // unchanged.
                case "3":
                    //popUp
                    observationData.mailBody = tellMeWhenInfo.EmailBody;
                    observationData.mailSubject = tellMeWhenInfo.EmailSubject;
                    break;

                default:
                    //call
                    observationData.mailBody = tellMeWhenInfo.EmailBody;
                    observationData.mailSubject = tellMeWhenInfo.EmailSubject;
                    break;
            }



            return observationData;

        }


        #endregion Service&Interface Methods

        #region Private methods

        /// <summary>
        /// Gate for the optional trace output in catch handlers and progress messages; derived
        /// types can override it.
        /// </summary>
        protected virtual bool TraceActive
        {
            get { return Trace.Active; }
        }

        /// <summary>
        /// Gets Observation TMW data from the symphonia server using the observationID, uses method GetObservations() because there is not other efficient way of doing it.
        /// </summary>
        /// <param name="observationID"></param>
        /// <returns></returns>
        private ObservationData GetObservationFromServer(ObservationId observationID)
        {
            ObservationData toReturn = null;
            TWE("GetObservationFromServer", null);
            try
            {

                ObservingUser o = new ObservingUser();
                o.observingUser = m_provider.Parameters.Connection.SymUserId;
                ObservationData[] allUsersNotifications = m_TellMeWhenManagement.GetObservations(o);

                foreach (ObservationData observationData in allUsersNotifications)
                {
                    if (observationData.observationId.observationId == observationID.observationId)
                    {
                        toReturn = observationData;
                    }

                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.GetObservationFromServer  exception: " + exc.Message + "\n\n" + exc.StackTrace);

                }
            }
            TWL("GetObservationFromServer", null);
            return toReturn;
        }


        #region Service&Interface Methods methods

        /// <summary>
        /// Lets CreateTellMeWhenTask be queued on m_taskQueue with its argument in an object array.
        /// </summary>
        delegate void CreateTellMeWhenDelegate(TellMeWhenInfo tellMeWhenInfo);

        /// <summary>
        /// Asynchronous: it queues the work and returns before the server is called. Null input, or
        /// a service that is not started, is dropped with only a trace line, and errors are shown
        /// to the user by the task instead of being thrown here.
        /// </summary>
        public override void CreateTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            TWE("CreateTellMeWhen", string.Empty);
            if (tellMeWhenInfo == null)
            {
                TWL("CreateTellMeWhen", "tellMeWhenInfo object is null.");
                return;
            }
            if (m_taskQueue == null)
            {
                TWL("CreateTellMeWhen", "m_taskQueue object is null.");
                return;
            }
            m_taskQueue.Invoke(new CreateTellMeWhenDelegate(CreateTellMeWhenTask), new object[] { tellMeWhenInfo });
            TWL("CreateTellMeWhenTask", tellMeWhenInfo);



        }


        /// <summary>
        /// Runs on the task queue. It sends the observation, subscribes for the observed user,
        /// re-reads the stored observation from the server and adds it to the store; any failure
        /// becomes a user-visible error item.
        /// </summary>
        void CreateTellMeWhenTask(TellMeWhenInfo tellMeWhenInfo)
        {
            if (tellMeWhenInfo == null)
            {
                TWL("CreateTellMeWhenTask", "tellMeWhenInfo object is null.");
                return;
            }
            bool isConditionMet = false;
            try
            {
                // Converting tmw into observation Data........
                ObservationData obsData = ConvertTellMeWhenDataToObservationData(tellMeWhenInfo);

                ObservationId obsId = m_TellMeWhenManagement.SetObservation(obsData);

                // Instead of an ID, the server can return "conditionmet" in any casing when the
                // condition already holds; nothing is then subscribed or stored.
                if (obsId.observationId.ToLower().Equals("conditionmet"))
                {
                    isConditionMet = true;
                    if (TraceActive)
                    {
                        TW("TellMeWhenService.CreateTellMeWhen  condition already met so did not create tell me when for contact  " + obsData.observedUser.observedUser);
                    }
                }
                else
                {
                    SubscribeForTmwEvent(obsData.observedUser.observedUser);
                    obsData.observationId = obsId;
                    // The store is filled from the server's own copy, so values the server
                    // adjusted, such as expiry, end up locally.
                    ObservationData observationData = GetObservationFromServer(obsId);
                    if (observationData != null)
                    {
                        AddEntry(ConvertObservationDataTOTellMeWhenInfo(observationData));
                    }
                    else
                    {
                        TWL("CreateTellMeWhenTask", "obsvData object is null.");
                        return;
                    }
                    if (TraceActive)
                    {
                        TW("TellMeWhenService.CreateTellMeWhen  successfully created tmw for contact " + observationData.observedUser.observedUser);
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.CreateTellMeWhen  exception: " + exc.Message + "\n\n" + exc.StackTrace);
                }
                m_provider.AddUserItem(UserInfoItem.InfoStates.User, l_tmwCreateCaption, l_tmwCreateError);
            }
            //show this notification after the create tmw task has been completed as we dun kno if the creation has succeeded  or not, so its informative.
            if (isConditionMet)
            {
                m_provider.AddUserItem(UserInfoItem.InfoStates.User, l_tmwCreateCaption, l_tmwConditionAlreadyMet);
            }
            TWL("CreateTellMeWhen", null);
        }

        /// <summary>
        /// Synchronous: it deletes on the server, drops the per-user subscription and removes the
        /// local entry by the ID the server returned. An empty returned ID leaves the store
        /// untouched.
        /// </summary>
        public override void DeleteTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            ObservationData obsData = null;
            TWE("DeleteTellMeWhen", null);
            try
            {
                obsData = ConvertTellMeWhenDataToObservationData(tellMeWhenInfo);

                string observationIdReturned = m_TellMeWhenManagement.DeleteObservation(obsData.observationId);

                UnsubscribeForTmwEvent(obsData.observedUser.observedUser);
                if (!string.IsNullOrEmpty(observationIdReturned))
                {
                    DeleteEntry(observationIdReturned);

                    if (TraceActive)
                    {
                        TW("TellMeWhenService.DeleteTellMeWhen  tmw deleted for contact " + obsData.observedUser.observedUser);
                    }
                }
                else
                {

                    if (TraceActive)
                    {
                        TW("TellMeWhenService.DeleteTellMeWhen  no observation to delete for contact " + obsData.observedUser.observedUser);
                    }
                }

            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.DeleteTellMeWhen  exception: " + exc.Message + "\n\n" + exc.StackTrace);
                }

                // bug fix #55264 In case of concurrency, it may happen that we attempt to delete a
                // Tmw already deleted by other action (RC or other client). The client must then
                // respond as if the Tmw had been deleted, otherwise the user is stuck with a Tmw he
                // does not want

                if (exc.Message.Contains("ObservationId not found in database"))
                {
                    UnsubscribeForTmwEvent(obsData.observedUser.observedUser);
                    DeleteEntry(obsData.observationId.observationId);
                }
                else
                {
                    // Any other failure is rethrown as a generic localized message, and the
                    // original exception survives only in the trace.
                    throw new Exception(l_tmwDeleteError);
                }
            }
            TWL("DeleteTellMeWhen", null);
        }

        /// <summary>
        /// Finds a store entry through the contact's "SymUserId" custom field; returns null when
        /// that field is empty or no entry matches.
        /// </summary>
        public override TellMeWhenInfo GetTellMeWhenByContact(Contact contact)
        {
            TWE("GetTellMeWhenByContact", null);
            string symphoniaUserId = contact.CustomFields["SymUserId"];
            if (string.IsNullOrEmpty(symphoniaUserId))
            {
                TWL("GetTellMeWhenByContact", "Contact '" + contact.ToString() + "' has no SymUserId");
                return null;
            }

            TellMeWhenInfo ret = GetTellMeWhenByObservedUser(symphoniaUserId);
            TWL("GetTellMeWhenByContact", null);
            return ret;
        }

        /// <summary>
        /// Returns a snapshot array, so callers can enumerate it while the store changes.
        /// </summary>
        public override TellMeWhenInfo[] GetAllTellMeWhen()
        {


            return GetTellMeWhenList();

        }

        /// <summary>
        /// Modifies the observation on the server, then re-reads it and upserts the local entry; if
        /// the re-read finds nothing, the store stays unchanged. Failures are rethrown as a generic
        /// localized message.
        /// </summary>
        public override void UpdateTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            TWE("UpdateTellMeWhen", null);
            try
            {
                ObservationData obsData = ConvertTellMeWhenDataToObservationData(tellMeWhenInfo);

                ObservationId observationId = m_TellMeWhenManagement.ModifyObservation(obsData);

                obsData.observationId = observationId;
                ObservationData observationData = GetObservationFromServer(observationId);
                if (observationData != null)
                {
                    AddEntry(ConvertObservationDataTOTellMeWhenInfo(observationData));
                }
                if (TraceActive)
                {
                    TW("TellMeWhenService.UpdateTellMeWhen  tmw updated for contact " + obsData.observedUser.observedUser);
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.UpdateTellMeWhen  exception: " + exc.Message + "\n\n" + exc.StackTrace);
                }
                throw new Exception(l_tmwUpdateError);
            }
            TWL("UpdateTellMeWhen", null);
        }

        #endregion Service&Interface Methods

        /// <summary>
        /// Handler for the per-observed-user subscriptions. It matches the event to a store entry
        /// by observation ID, removes expired entries and acts on met conditions, comparing the
        /// cause in lower case.
        /// </summary>
        public void EventBroker__TellMeWhenEvent(object sender, EventBrokerEventArgs e)
        {
            TWE("EventBroker__TellMeWhenEvent", null);
            try
            {
                EventDTO eventDTO = e.EventDto as EventDTO;
                string eventCause = null;
                string observationId = null;
                string observedUser = null;

                if (e.EventDto is TmwConditionMetEvent)
                {
                    TmwConditionMetEvent tmwConditionMetEvent = e.EventDto as TmwConditionMetEvent;
                    eventCause = tmwConditionMetEvent.eventCause;
                    observationId = tmwConditionMetEvent.observationId;
                    observedUser = tmwConditionMetEvent.observedUser;

                    if ((observedUser != null) && (eventCause != null) && (observationId != null))
                    {
                        TellMeWhenInfo tellMeWhenInfo = GetTellMeWhen(observationId);

                        if (tellMeWhenInfo != null && observationId != null)
                        {
                            // Both checks run one after the other, but a cause can satisfy at most
                            // one of them.
                            if (eventCause.ToLower() == "time expired")
                            {
                                if (TraceActive)
                                {
                                    TW("EventBrokerService TellMeWhenEvent Received. time expired for tmw for contact " + observedUser);
                                }
                                DeleteEntry(tellMeWhenInfo.TellMeWhenID);
                            }

                            if (eventCause.ToLower() == "condition met")
                            {
                                if (TraceActive)
                                {
                                    TW("EventBrokerService TellMeWhenEvent Received. condition met for tmw for contact " + observedUser);
                                }
                                TakeActionOnTMWConditionMet(tellMeWhenInfo);
                            }
                        }
                        else if (tellMeWhenInfo == null && observationId != null && observationId.Length > 0)
                        {
                            if (TraceActive)
                            {
                                TW("EventBrokerService Duplicate TellMeWhenEvent Received. TellMeWhen not in local store. condition met for tmw for contact " + observedUser);
                            }

                        }
                        else
                        {
                            // create new TellMeWhenInfo
                            TellMeWhenInfo tellMeWhenInformation = new TellMeWhenInfo();
                            tellMeWhenInformation.ContactUserID = observedUser;
                            string symUserId = "SymUserId";
                            // obtain the contact info
                            Contact[] contacts = Siemens.OptiClient.Base.Contacts.ContactManager.Contacts.GetItemByCustomFields(symUserId, tellMeWhenInformation.ContactUserID);
                            tellMeWhenInformation.ContactInfo = contacts[0];
                        }
                    }
                }
            }

            catch (Exception exc)
            {
                Failure.DoDevelopmentRequest(exc);
            }
            TWL("EventBroker__TellMeWhenEvent", null);
        }

        /// <summary>
        /// Takes UI notifications on condition met,or any other types and delets the tmw entry from the server and the store.
        /// </summary>
        /// <param name="tellmeWhenInfo"></param>
        private void TakeActionOnTMWConditionMet(TellMeWhenInfo tellmeWhenInfo)
        {
            if (tellmeWhenInfo != null && tellmeWhenInfo.NotificationType.ID.Equals("3"))
            {
                FireNotificationTriggeredEvent(tellmeWhenInfo);
            }
            DeleteEntry(tellmeWhenInfo.TellMeWhenID);
            UnsubscribeForTmwEvent(tellmeWhenInfo.ContactUserID);
        }



        /// <summary>
        /// Returns null before the first successful connect; Hashtable values come back in no
        /// defined order, so callers should not rely on the array order.
        /// </summary>
        public override TellMeWhenNotificationType[] GetNotificationTypes()
        {
            if (tmwNotificationTypeTable == null)
            {
                return null;
            }
            TellMeWhenNotificationType[] types = new TellMeWhenNotificationType[tmwNotificationTypeTable.Count];
            tmwNotificationTypeTable.Values.CopyTo(types, 0);

            return types;
        }

        public override TriggerType[] GetTriggerTypes()
        {
            if (triggerTypeTable == null)
            {
                return null;
            }
            TriggerType[] types = new TriggerType[triggerTypeTable.Count];
            triggerTypeTable.Values.CopyTo(types, 0);

            return types;
        }

        /// <summary>
        /// Picks the value table by reference equality with the stored trigger type instances. Any
        /// other trigger type gives null, and without a presence service the presence case gives an
        /// empty array.
        /// </summary>
        public override TriggerValue[] GetTriggerValues(TriggerType triggerType)
        {
            TriggerValue[] types = null;


            if (triggerType == triggerTypeVoiceAvailability)
            {
                if (triggerValueMediaTable == null)
                {
                    return null;
                }

                types = new TriggerValue[triggerValueMediaTable.Count];
                triggerValueMediaTable.Values.CopyTo(types, 0);
            }

            if (triggerType == triggerTypePresenceAvailability)
            {
                if (triggerValuePresenceTable == null)
                {
                    return null;
                }
                types = new TriggerValue[triggerValuePresenceTable.Count];
                triggerValuePresenceTable.Values.CopyTo(types, 0);
            }

            return types;
        }

        #endregion

        #region TW (Trace window)

        /// <summary>
        /// Writes "name (E)", adding " - parameters" when they are non-empty.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (String.IsNullOrEmpty(sParameters))
                TW(sName + " (E)");
            else
                TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// Writes "name (L)", adding " - Return = " and the value's ToString when it is non-null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
                TW(sName + " (L)");
            else
                TW(sName + " (L) - Return = " + oReturn.ToString());
        }

        /// <summary>
        /// Writes to the trace under the "SSTMW" category, and only while tracing is active.
        /// </summary>
        private void TW(string sText)
        {
            if (!Trace.Active)
                return;

            Trace.WriteLine(sText, "SSTMW");
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Shuts down the event worker only on an explicit dispose; a failure there is traced so
        /// that base.Dispose still runs. The task queue and the license are released by Stopp.
        /// </summary>
        protected override void Dispose(bool bCalledFromCode)
        {
            if (bCalledFromCode)
            {
                try
                {
                    eventHandler.Shutdown();
                }
                catch (Exception ex)
                {
                    if (TraceActive)
                    {
                        TW("[TellMeWhenService.Dispose] Failed disposing tell me when service with exception: " + ex.ToString());
                    }
                }
            }
            base.Dispose(bCalledFromCode);
        }

        #endregion

        #region TMW internal store


        #region Init

        /// <summary>
        /// Replaces the store dictionary; the constructor calls it before any thread can lock on
        /// the old instance.
        /// </summary>
        private void InitTellMeWhenStore()
        {
            m_dictionaryTellMeWhen = new Dictionary<string, TellMeWhenInfo>();
        }

        #endregion Init

        #region Clear

        /// <summary>
        /// Calls Clear on each entry and then empties the store, and it raises no deleted events.
        /// </summary>
        private void Clear()
        {
            if (m_dictionaryTellMeWhen != null)
            {
                foreach (TellMeWhenInfo eachTellMeWhenInfo in m_dictionaryTellMeWhen.Values)
                {
                    eachTellMeWhenInfo.Clear();
                }

                m_dictionaryTellMeWhen.Clear();
            }
        }

        #endregion Clear

        #region Get methods

        /// <summary>
        /// Returns the first entry whose ContactUserID matches, compared case-insensitively with
        /// ToLowerInvariant. An entry with a null ContactUserID throws here.
        /// </summary>
        private TellMeWhenInfo GetTellMeWhenByObservedUser(string sSymUserId)
        {
            TellMeWhenInfo tellMeWhenInfo = null;

            foreach (TellMeWhenInfo eachTellMeWhenInfo in m_dictionaryTellMeWhen.Values)
            {
                if (eachTellMeWhenInfo != null && eachTellMeWhenInfo.ContactUserID.ToLowerInvariant() == sSymUserId.ToLowerInvariant())
                {
                    tellMeWhenInfo = eachTellMeWhenInfo;
                    break;
                }
            }

            return tellMeWhenInfo;
        }

        /// <summary>
        /// A null ID returns null instead of letting the dictionary throw.
        /// </summary>
        private TellMeWhenInfo GetTellMeWhen(string tellMeWhenID)
        {
            if (tellMeWhenID == null)
            {
                return null;
            }

            TellMeWhenInfo toReturn = null;
            m_dictionaryTellMeWhen.TryGetValue(tellMeWhenID, out toReturn);

            return toReturn;
        }

        /// <summary>
        /// Copies under the store lock so that the array matches a single state of the store.
        /// </summary>
        private TellMeWhenInfo[] GetTellMeWhenList()
        {
            lock (m_dictionaryTellMeWhen)
            {
                TellMeWhenInfo[] tellMeWhenArray = new TellMeWhenInfo[m_dictionaryTellMeWhen.Count];
                m_dictionaryTellMeWhen.Values.CopyTo(tellMeWhenArray, 0);
                return tellMeWhenArray;
            }
        }

        private Dictionary<string, TellMeWhenInfo> GetTable()
        {
            return m_dictionaryTellMeWhen;
        }

        private bool Contains(string tellMeWhenID)
        {
            return m_dictionaryTellMeWhen.ContainsKey(tellMeWhenID);
        }
        #endregion Get methods

        #region Set methods

        /// <summary>
        /// Both AddEntry and UpdateEntry lead to InsertEntry, which adds or updates depending on
        /// whether the ID is already stored.
        /// </summary>
        private void AddEntry(TellMeWhenInfo tellMeWhen)
        {
            InsertEntry(tellMeWhen);
        }

        private void InsertEntry(TellMeWhenInfo tellMeWhen)
        {
            // An entry without an ID cannot be keyed, so it is rejected before the lock is taken.
            if (tellMeWhen == null || tellMeWhen.TellMeWhenID == null)
            {
                Exception exception = new Exception("Invalid data!  Cannot add/update tell me when");
                throw exception;
            }

            try
            {
                lock (m_dictionaryTellMeWhen)
                {
                    // No tell me when available, insert new entry
                    if (m_dictionaryTellMeWhen.Count == 0)
                    {
                        m_dictionaryTellMeWhen.Add(tellMeWhen.TellMeWhenID, tellMeWhen);

                        // Trigger "TellMeWhen added" event
                        FireTellMeWhenAddedEvent(tellMeWhen);
                    }
                    else
                    {
                        if (m_dictionaryTellMeWhen.ContainsKey(tellMeWhen.TellMeWhenID))
                        {
                            // The existing object is updated in place, so anyone holding it sees
                            // the new values. Only these seven properties are copied, and the
                            // others keep their old values.
                            TellMeWhenInfo existingTellMeWhen = m_dictionaryTellMeWhen[tellMeWhen.TellMeWhenID];

                            existingTellMeWhen.TriggerType = tellMeWhen.TriggerType;
                            existingTellMeWhen.TriggerValue = tellMeWhen.TriggerValue;
                            existingTellMeWhen.ContactUserID = tellMeWhen.ContactUserID;
                            existingTellMeWhen.ContactInfo = tellMeWhen.ContactInfo;
                            existingTellMeWhen.NotificationExpiryDateTime = tellMeWhen.NotificationExpiryDateTime;
                            existingTellMeWhen.NotificationType = tellMeWhen.NotificationType;
                            existingTellMeWhen.ObservingUserID = tellMeWhen.ObservingUserID;

                            m_dictionaryTellMeWhen[tellMeWhen.TellMeWhenID] = existingTellMeWhen;

                            // Trigger "TellMeWhen updated" event
                            FireTellMeWhenUpdatedEvent(tellMeWhen);
                        }
                        else
                        {
                            m_dictionaryTellMeWhen.Add(tellMeWhen.TellMeWhenID, tellMeWhen);

                            // Trigger "TellMeWhen added" event
                            FireTellMeWhenAddedEvent(tellMeWhen);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.InsertEntry from internal store  " + exc.StackTrace);

                }
                // Any failure inside the lock becomes a generic exception; the original is only
                // written to the trace.
                Exception exception = new Exception("Cannot add/update tell me when!");
                throw exception;
            }
        }

        /// <summary>
        /// Removes an entry and raises a deleted event carrying the removed object. An unknown ID
        /// makes the indexer throw, which is caught, so a repeated delete changes nothing; only a
        /// null ID throws.
        /// </summary>
        private void DeleteEntry(string tellMeWhenID)
        {
            if (tellMeWhenID == null)
            {
                Exception exception = new Exception(l_tmwDeleteInternalStoreInvalidDataError);
                throw exception;
            }

            try
            {
                lock (m_dictionaryTellMeWhen)
                {
                    // No tell me when available!
                    TellMeWhenInfo tellMeWhen = null;

                    try
                    {
                        tellMeWhen = m_dictionaryTellMeWhen[tellMeWhenID];
                    }
                    catch
                    {
                        tellMeWhen = null;
                    }

                    if (tellMeWhen != null)
                    {
                        m_dictionaryTellMeWhen.Remove(tellMeWhenID);


                        // Trigger "TellMeWhen deleted" event
                        FireTellMeWhenDeletedEvent(tellMeWhen);
                    }
                }
            }
            catch (Exception exc)
            {
                if (TraceActive)
                {
                    TW("TellMeWhenService.DeleteEntry from internal store  " + exc.StackTrace);

                }
                Exception exception = new Exception(l_tmwDeleteInternalStoreError);
                throw exception;
            }
        }

        private void UpdateEntry(TellMeWhenInfo tellMeWhen)
        {
            InsertEntry(tellMeWhen);
        }
        #endregion Set methods




        #endregion TMW internal store

        #region Events

        #region Event delegates

        /// <summary>
        /// Each trigger wraps the matching On... method and is created once in
        /// CreateEventDelegates.
        /// </summary>
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenAddedDelegate;
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenUpdatedDelegate;
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenDeletedDelegate;
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenTriggeredDelegate;

        private void CreateEventDelegates()
        {
            onTellMeWhenAddedDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenAdded);
            onTellMeWhenUpdatedDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenUpdated);
            onTellMeWhenDeletedDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenDeleted);
            onTellMeWhenTriggeredDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenTriggered);
        }

        #endregion Event delegates

        #region Trigger event handling

        /// <summary>
        /// Wraps the entry in event arguments and enqueues the task on the event worker, so
        /// listeners run from that thread rather than from the caller's.
        /// </summary>
        private void FireTellMeWhenAddedEvent(TellMeWhenInfo tellMeWhen)
        {
            EventTriggerTask<TellMeWhenListEventArgs> triggerEvent = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenAddedDelegate, new TellMeWhenListEventArgs(tellMeWhen));

            eventHandler.Enqueue(triggerEvent);
        }

        private void FireTellMeWhenUpdatedEvent(TellMeWhenInfo tellMeWhen)
        {
            EventTriggerTask<TellMeWhenListEventArgs> triggerEvent = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenUpdatedDelegate, new TellMeWhenListEventArgs(tellMeWhen));

            eventHandler.Enqueue(triggerEvent);
        }

        private void FireTellMeWhenDeletedEvent(TellMeWhenInfo tellMeWhen)
        {
            EventTriggerTask<TellMeWhenListEventArgs> triggerEvent = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenDeletedDelegate, new TellMeWhenListEventArgs(tellMeWhen));

            eventHandler.Enqueue(triggerEvent);
        }

        /// <summary>
        /// Raises the UI event for a met condition. While tracing is active, ContactInfo must be
        /// set, because its "SymUserId" field is read for the trace text.
        /// </summary>
        private void FireNotificationTriggeredEvent(TellMeWhenInfo tellMeWhen)
        {
            if (TraceActive)
            {
                string symUserId = "SymUserId";
                string text = (tellMeWhen.ContactInfo.CustomFields)[symUserId];


                TW("FireNotificationTriggeredEvent  Event fired for UI" + text);
            }
            var triggerEvent = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenTriggeredDelegate, new TellMeWhenListEventArgs(tellMeWhen));

            eventHandler.Enqueue(triggerEvent);
        }
        #endregion Trigger event handling

        #endregion Events
        /// <summary>
        /// Exposes the current server client; it is null before the first start and is replaced on
        /// each connect attempt.
        /// </summary>
        internal TellMeWhenManagement TellMeWhenManagement
        {
            get { return m_TellMeWhenManagement; }
        }
    }
}

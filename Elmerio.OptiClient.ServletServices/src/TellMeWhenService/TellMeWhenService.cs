/*
 * Mirrors the current user's tell-me-when observations from a remote management service into a
 * local dictionary, and keeps that copy current from event-broker notifications. Start-up follows
 * the user presence service. Its Connected handler calls Start, which starts the event worker
 * thread, a start-delegate thread and a task queue for asynchronous creation. The start-delegate
 * thread runs StartServiceTask: it builds the management client, rebuilds the trigger and
 * notification lookup tables, reloads all observations and checks the license; Disconnected calls
 * Stopp, which tears all of this down. Broker messages on the condition-met topic are dispatched
 * by their cause text to raise a triggered notification, refresh an entry from the server, or
 * delete it. Every change to the local store is announced as an Added, Updated, Deleted or
 * Triggered task queued on the worker thread rather than invoked inline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using Siemens.Runtime;
using Siemens.Runtime.Threading;
using Siemens.Collections;
using Siemens.Diagnostics;

using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.TellMeWhenService;
using Siemens.Symphonia.Services.TellMeWhenWebService;
using Siemens.Symphonia.Services.EventBrokerService;
using EventBrokerEventArgs = Siemens.Symphonia.Services.EventBrokerService.EventBrokerEventArgs;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.PresenceService;
using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using Siemens.Collections.Generic;

using Siemens.OptiClient;
using Siemens.OptiClient.Base.Contacts;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Common.UserInfo;

using Siemens.OptiClient.Forms;
using Siemens.OptiClient.SharedServices;
using Siemens.OptiClient.TellMeWhenService;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.UserDeviceService;
using Siemens.OptiClient.DirectoryService;
using Siemens.OptiClient.PresenceService;
using Siemens.OptiClient.CredentialsService;
using Siemens.Platform.Licensing;
using Siemens.Platform.Services;
using Siemens.Drawing;
using Siemens.Windows.Forms;

using Elmerio.OptiClient.ServletServices.Provider;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Elmerio.OptiClient.ServletServices.EventBrokerService;

namespace Elmerio.OptiClient.ServletServices.TellMeWhenService
{
	/// <summary>
	/// Overrides the base service's public create, update, delete and query methods. The dictionary
	/// and Hashtable fields below are used from broker callbacks, the start-delegate thread, the
	/// task queue and callers of the public methods. Only the dictionary is locked, and only inside
	/// InsertEntry, DeleteEntry and GetTellMeWhenList.
	/// </summary>
	public class TellMeWhenService : Siemens.OptiClient.TellMeWhenService.TellMeWhenService
	{
        
        #region Tracing
        /// <summary>
        /// Each trace call below is guarded by Trace.Active, so the message strings are only built
        /// while tracing is on, including those that join exception text and stack traces.
        /// </summary>
        private ServletServices.Provider.Trace Trace = new ServletServices.Provider.Trace("USTMW");
        #endregion
        #region Declarations

        /// <summary>
        /// Client for all server calls that get, set, modify and delete observations. Stays null
        /// until StartServiceTask creates it, and is replaced with a new instance on every pass of
        /// that method's retry loop.
        /// </summary>
        private TellMeWhenManagement _tellMeWhenManagement = null;

        private ServletConnectorService _servletConnectorService = null;
       
        /// <summary>
        /// Topic used both for the own-user subscription and for each per-contact subscription.
        /// UnsubscribeForTmwEvent also builds the broker's registered-subscription key from it as
        /// topic + "|" + filter.
        /// </summary>
        private const string TMW_SUBSCRIPTION_TOPIC = "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";

        /// <summary>
        /// Broker passed to the constructor; subscribing goes through this instance, while
        /// UnsubscribeForEvents reads _provider.EventBrokerService instead.
        /// </summary>
        private EventBrokerService.EventBrokerService _eventBrokerService;

        /// <summary>
        /// Set by StartServiceTask from the license service; LicenseTellMeWhen is switched on only
        /// when its state is Valid and its expiry date is today or later.
        /// </summary>
        private License m_license = null;
        /// <summary>
        /// Filled lazily by the ContactDirectoryService property, and read elsewhere only through
        /// that property.
        /// </summary>
        private Siemens.OptiClient.DirectoryService.DirectoryService _contactDirectoryService = null;

        /// <summary>
        /// Maps an observed user id to the subscription id the broker returned for that contact. It
        /// keeps at most one per-contact subscription per user, and its count decides the last
        /// argument of UnSubscribe. Stopp empties it, so the next reload subscribes every contact
        /// again.
        /// </summary>
        private Hashtable subscriptionTable;
        
        /// <summary>
        /// Both trigger types are new instances on each InitTriggerTypesAndVAlues call. Conversion
        /// and GetTriggerValues compare TriggerType by reference against these fields, so callers
        /// must pass back the instances handed out since the latest start.
        /// </summary>
        private TriggerType triggerTypeVoiceAvailability;

        private TriggerType triggerTypePresenceAvailability;

        /// <summary>
        /// Media trigger values with IDs "0" to "3". The server's integer media state is turned
        /// into a key with ToString and looked up in triggerValueMediaTable, and the ID is parsed
        /// back to an integer when sending.
        /// </summary>
        private TriggerValue triggerValueMediaUnknownMediaStatus;
        private TriggerValue triggerValueMediaAvailableMediaStatus;
        private TriggerValue triggerValueMediaBusyMediaStatus;
        private TriggerValue triggerValueMediaOfflineMediaStatus;

        /// <summary>
        /// Presence trigger values. Their IDs depend on the presence deployment mode chosen in
        /// InitTriggerTypesAndVAlues, and each ID is parsed to the integer sent as
        /// observedUserState.
        /// </summary>
        private TriggerValue triggerValuePresenceBusyPresenceStatus;
        private TriggerValue triggerValuePresenceAvailablePresenceStatus;
        private TriggerValue triggerValuePresenceBeRightBackPresenceStatus;
        private TriggerValue triggerValuePresenceUnavailablePresenceStatus;
        private TriggerValue triggerValuePresenceInMeetingPresenceStatus;
        private TriggerValue triggerValuePresenceDoNotDisturbPresenceStatus;

        /// <summary>
        /// Notification types with IDs "1", "3" and "4", each parsed to the integer sent to the
        /// server. ID "1" makes ConvertTellMeWhenDataToObservationData generate the mail text, and
        /// ID "3" is the only type for which TakeActionOnTMWConditionMet raises the Triggered
        /// event.
        /// </summary>
        private TellMeWhenNotificationType tmwNotificationTypeEmail;
        private TellMeWhenNotificationType tmwNotificationTypePopup;
        private TellMeWhenNotificationType tmwNotificationTypeConnect;

        /// <summary>
        /// Lookup tables keyed by the ID string. They stay null until the first StartServiceTask,
        /// which is why the Get* query methods return null before start. A server integer with no
        /// matching key yields a null value after the cast.
        /// </summary>
        private Hashtable triggerTypeTable;
        private Hashtable triggerValueMediaTable;
        private Hashtable triggerValuePresenceTable;
        private Hashtable tmwNotificationTypeTable;      

        /// <summary>
        /// Localized texts, read once when the type is initialized; being static readonly, they are
        /// not read again afterwards.
        /// </summary>
        private static readonly string l_sDisconnectText = Siemens.Runtime.Lng.GetString("TellMeWhenService", "DisconnectText.Text", "Tell-Me-When Service is not connected");
        private static readonly string l_sDisconnectSolutionText = Siemens.Runtime.Lng.GetString("TellMeWhenService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string _licenseErrorServiceUnavailable = Siemens.Runtime.Lng.GetString("TellMeWhenService", "LicenseError.ServiceUnavailable.Text", "No license service available.");
        
        #region Private members

        /// <summary>
        /// Queue that runs CreateTellMeWhenTask off the caller's thread. Start creates it only if
        /// it is null, and Stopp stops, disposes and nulls it, so CreateTellMeWhen drops requests
        /// while the service is stopped.
        /// </summary>
        private Siemens.Runtime.Threading.TaskQueue m_taskQueue;
        private static readonly string l_sConnectionProblemText = Siemens.Runtime.Lng.GetString("TellMeWhenService", "ConnectionProblemText.Text", "TellMeWhenService service has lost the connection to the PridaLor server.");
        
        #endregion

        #region private static members

        private static readonly string l_tmwCreateCaption = Siemens.Runtime.Lng.GetString("TellMeWhenService", "createTmwCaption", "Create TellMeWhen");
        private static readonly string l_tmwCreateError = Siemens.Runtime.Lng.GetString("TellMeWhenService", "createTmwError", "server error, cannot create Tell-Me-When.");
        private static readonly string l_tmwUpdateError = Siemens.Runtime.Lng.GetString("TellMeWhenService", "updateTmwError", "server error, cannot update Tell-Me-When.");
        private static readonly string l_tmwDeleteError = Siemens.Runtime.Lng.GetString("TellMeWhenService", "deleteTmwError", "server error, cannot delete Tell-Me-When.");
        private static readonly string l_tmwConditionAlreadyMet = Siemens.Runtime.Lng.GetString("TellMeWhenService", "ConditionAlreadyMet", "Condition already met for this Tell-Me-When.");

        private static readonly string l_tmwDeleteInternalStoreInvalidDataError = Siemens.Runtime.Lng.GetString("TellMeWhenService", "deleteTmwInternalStoreInvalidDataError", "Invalid data!  Cannot delete Tell-Me-When entry.");
        private static readonly string l_tmwDeleteInternalStoreError = Siemens.Runtime.Lng.GetString("TellMeWhenService", "deleteTmwInternalStoreError", "Cannot delete Tell-Me-When entry.");

        private static readonly string l_tmwTriggerTypeVoiceAvailability = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerTypeVoiceAvailability", "Voice Availability");
        private static readonly string l_tmwTriggerTypePresenceAvailability = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerTypePresenceAvailability", "Presence Availability");

        private static readonly string l_tmwTriggerValueMediaUnknownMediaStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaUnknownMediaStatus", "Unknown");
        private static readonly string l_tmwTriggerValueMediaAvailableMediaStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaAvailableMediaStatus", "Available");
        private static readonly string l_tmwTriggerValueMediaBusyMediaStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaBusyMediaStatus", "Busy");
        private static readonly string l_tmwTriggerValueMediaOfflineMediaStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueMediaOfflineMediaStatus", "Offline");

        private static readonly string l_tmwTriggerValueOSCPresenceAvailablePresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceAvailablePresenceStatus", "Available");
        private static readonly string l_tmwTriggerValueOSCPresenceBeRightBackPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceBeRightBackPresenceStatus", "Be right back");
        private static readonly string l_tmwTriggerValueOSCPresenceInMeetingPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceInMeetingPresenceStatus", "In meeting");
        private static readonly string l_tmwTriggerValueOSCPresenceDoNotDisturbPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceDoNotDisturbPresenceStatus", "Do not disturb");
        private static readonly string l_tmwTriggerValueOSCPresenceBusyPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceBusyPresenceStatus", "Beschäftigt");
        private static readonly string l_tmwTriggerValueOSCPresenceUnavailablePresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOSCPresenceUnavailablePresenceStatus", "Unavailable");

        private static readonly string l_tmwTriggerValueOCSPresenceAvailablePresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceAvailablePresenceStatus", "Available");
        private static readonly string l_tmwTriggerValueOCSPresenceBeRightBackPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceBeRightBackPresenceStatus", "Be right back");
        private static readonly string l_tmwTriggerValueOCSPresenceInMeetingPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceInMeetingPresenceStatus", "Away");
        private static readonly string l_tmwTriggerValueOCSPresenceDoNotDisturbPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceDoNotDisturbPresenceStatus", "Do not disturb");
        private static readonly string l_tmwTriggerValueOCSPresenceBusyPresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceBusyPresenceStatus", "Beschäftigt");
        private static readonly string l_tmwTriggerValueOCSPresenceUnavailablePresenceStatus = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwTriggerValueOCSPresenceUnavailablePresenceStatus", "Appear offline");      

        private static readonly string l_tmwNotificationTypeEmail = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwNotificationTypeEmail", "Email");
        private static readonly string l_tmwNotificationTypePopup = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwNotificationTypePopup", "Popup");
        private static readonly string l_tmwNotificationTypeConnect = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwNotificationTypeConnect", "Place a call");

        private static readonly string l_tmwNotificationDefaultEmailSubject = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwNotificationDefaultEmailSubject", "Tmw for contact {0} ");
        private static readonly string l_tmwNotificationDefaultEmailBody = Siemens.Runtime.Lng.GetString("TellMeWhenService", "tmwNotificationDefaultEmailBody", "Tell me when condition met for contact {0} ");
        #endregion
		#region Events

		#endregion Events

		#endregion Declarations

		#region constructor and destructor

		/// <summary>
		/// Id of the own-user subscription made by SubscribeForEvents, which UnsubscribeForEvents
		/// passes back. UnsubscribeForTmwEvent declares a local of the same name, which hides this
		/// field there.
		/// </summary>
		public string subscriptionID = "";
        private const string s_tmwConditionMetEvent = "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";

        /// <summary>
        /// Set by the constructor with an as cast, so it is null when the provider is not a
        /// ServletServicesProvider; Start, Stopp and StartServiceTask all use it.
        /// </summary>
        private ServletServicesProvider _provider = null;
        /// <summary>
        /// Delegate registered with the broker. SubscribeForEvents replaces it with a new instance
        /// each time, and SubscribeForTmwEvent and UnsubscribeForTmwEvent pass whatever instance is
        /// current.
        /// </summary>
        private EventHandler<EventBrokerEventArgs> eventhandlerTellMeWhen = null;

        /// <summary>
        /// Runs StartServiceTask at below-normal priority. It is created in the constructor,
        /// started by Start and stopped by Stopp.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread = null;
        /// <summary>
        /// Worker thread that executes every queued Added, Updated, Deleted and Triggered task;
        /// started by Start and shut down by Stopp.
        /// </summary>
        private WorkerThread eventHandler = new WorkerThread("SSTMW");
        /// <summary>
        /// Status item shown by the provider. It is added in Start and removed in Stopp.
        /// StartServiceTask can set it to Error on license problems and sets it to Running at the
        /// end of a successful start.
        /// </summary>
        private InfoItem m_Infoitem = new InfoItem("TellMeWhenService", ComponentStates.Running, "", "");
        /// <summary>
        /// Local store keyed by TellMeWhenID, which holds the server's observation id. InsertEntry,
        /// DeleteEntry and GetTellMeWhenList lock on this object, so it must not be replaced while
        /// the service runs; InitTellMeWhenStore replaces it only from the constructor.
        /// </summary>
        private Dictionary<string, TellMeWhenInfo> m_dictionaryTellMeWhen = new Dictionary<string, TellMeWhenInfo>();

		/// <summary>
		/// Constructor
		/// </summary>
		public TellMeWhenService(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnectorService servletConnectorService, EventBrokerService.EventBrokerService eventBrokerService) : base(provider, "", "")
		{
            // The order below matters. Broker handlers and an immediate subscription come first,
            // and CreateEventDelegates must run before any Fire* call builds a task. The
            // subscription table, the store and the start-delegate thread must exist before Start
            // may be called at the end.
            if (Trace.Active) Trace.TWE("TellMeWhenService._ctor");
            // With an as cast, a provider of another type leaves _provider null. Its first
            // dereference is inside the try below, so that case ends in Failure.DoException and
            // Start is not called from here.
            _provider = provider as ServletServicesProvider;

            _eventBrokerService = eventBrokerService;
            _servletConnectorService = servletConnectorService;

            // Handlers are attached whether or not the broker is up, so SubscribeForEvents runs on
            // every later connect and UnsubscribeForEvents on every disconnect.
            if (eventBrokerService != null)
            {
                eventBrokerService.Connected += new EventHandler(EventBrokerService_Connected);
                eventBrokerService.Disconnected += new EventHandler(eventBrokerService_Disconnected);

                if (eventBrokerService.IsConnected) SubscribeForEvents();
            }
            
            CreateEventDelegates();
            subscriptionTable = new Hashtable();
            InitTellMeWhenStore();
            try
            {
                // Only creates the thread; StartServiceTask first runs when Start calls
                // m_StartDelegateThread.Start().
                m_StartDelegateThread = new StartDelegateThread("TellMeWhenServiceStartDelegateThread", ThreadPriority.BelowNormal, 77,
                                                            new MethodDelegate(StartServiceTask), null);

                // The service's own start and stop follow the presence service's connection, while
                // the broker's connection only controls the own-user subscription.
                if (_provider.UserPresenceService != null)
                {
                    _provider.UserPresenceService.Connected += new EventHandler(Provider_Connected); //Calling Start();
                    _provider.UserPresenceService.Disconnected += new EventHandler(Provider_Disconnected); // calling Stopp();
                    // A presence service already connected raises no Connected for this
                    // subscription, so the service starts immediately.
                    if (_provider.UserPresenceService.IsConnected) Start();
                }
            }
            catch (Exception ex)
            {
                Failure.DoException(ex);
            }
            if (Trace.Active) Trace.TWL("TellMeWhenService._ctor");
        }

        /// <summary>
        /// This function returns the service instance and also initializes it first if not already done.
        /// </summary>
        internal Siemens.OptiClient.DirectoryService.DirectoryService ContactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    // Resolved on first use and cached. If PluginManager returns nothing, the
                    // field stays null and the lookup is repeated on the next access; both callers
                    // check for null before using the result.
                    _contactDirectoryService = PluginManager.GetService(typeof(ContactService.ContactDirectoryService)) as Siemens.OptiClient.DirectoryService.DirectoryService;
                }
                return _contactDirectoryService;
            }
        }

        /// <summary>
        /// Subscribes to the topic for events whose ObservingUser equals the current user's id,
        /// replacing both the delegate and the stored subscriptionID. For user id u1 the filter is
        /// ObservingUser = 'u1'. Runs only while the broker is connected; otherwise it just traces.
        /// </summary>
        private void SubscribeForEvents ()
        {
            if (Trace.Active) Trace.TWE("SubscribeForEvents");
            if (_eventBrokerService != null && _eventBrokerService.IsConnected)
            {

                if (_eventBrokerService != null)
                {
                    // own user presence event listener.
                    string observingUser = _servletConnectorService.MyOwnUserId;
                    // The user id is joined into the filter text as it is, inside single quotes.
                    string userFilter = "ObservingUser = '" + observingUser + "'";

                    if(eventhandlerTellMeWhen!=null) eventhandlerTellMeWhen = null;
                    eventhandlerTellMeWhen = new EventHandler<EventBrokerEventArgs>(TellMeWhenService_TmwEvent);

                    subscriptionID = _eventBrokerService.Subscribe(TMW_SUBSCRIPTION_TOPIC, userFilter, eventhandlerTellMeWhen);
                }
                else
                {
                    if (Trace.Active) Trace.TW("Unable to subscribe for changes on own presence status.");
                }
            }
            else
            {
                if (Trace.Active) Trace.TW("Unable to subscribe for TMW events. Professional service is not ready");
            }
            if (Trace.Active) Trace.TWE("SubscribeForEvents");
            
        }

        /// <summary>
        /// Adds a broker subscription for one observed contact unless subscriptionTable already has
        /// one. For user u1 the filter is ObservedUser IN ('u1'). Exceptions are traced and
        /// swallowed. The table entry is added only after Subscribe returns, so a failed attempt is
        /// tried again on the next call.
        /// </summary>
        private void SubscribeForTmwEvent(string observedUser)
        {
            if(Trace.Active) Trace.TWE("SubscribeForTmwEvent","ObservedUser = '"+observedUser+"'");
            try
            {
                if (!subscriptionTable.ContainsKey(observedUser))
                {
                    string filter = "ObservedUser IN ('" + observedUser + "')";
                    string subscriptionId = _eventBrokerService.Subscribe(TMW_SUBSCRIPTION_TOPIC, filter, eventhandlerTellMeWhen);
                    subscriptionTable.Add(observedUser, subscriptionId);
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.TW("SubscribeForTMWEvent exception: " + ex.Message + "\n\n" + ex.StackTrace);
            }
            if (Trace.Active) Trace.TWL("SubscribeForTmwEvent");
        }

        /// <summary>
        /// Removes the per-contact subscription for one user. The table entry and the broker's
        /// registered key (topic + "|" + filter) are removed first. UnSubscribe is then called with
        /// true when no other contact remains and false otherwise: with u1 and u2 subscribed,
        /// removing u1 passes false, and removing u2 afterwards passes true. Exceptions are traced
        /// and swallowed.
        /// </summary>
        private void UnsubscribeForTmwEvent(string observedUser)
        {
            if (Trace.Active) Trace.TWE("UnsubscribeForTmwEvent", "ObservedUser = '" + observedUser + "'");
            try
            {
                // A Hashtable indexer returns null for an unknown key, so for a user that was
                // never subscribed UnSubscribe is skipped, but the table and registered-key
                // removals still run.
                string subscriptionID = (string)subscriptionTable[observedUser];
                string filter = "ObservedUser IN ('" + observedUser + "')";
                string registeredSubscriptionKey = TMW_SUBSCRIPTION_TOPIC + "|" + filter;

                subscriptionTable.Remove(observedUser);

                _eventBrokerService.RemoveRegisteredSubscriptionsKey(registeredSubscriptionKey);

                if (subscriptionID != null)
                {
                    if (subscriptionTable.Count == 0)
                    {
                        _eventBrokerService.UnSubscribe(subscriptionID, TMW_SUBSCRIPTION_TOPIC,eventhandlerTellMeWhen, true);
                    }
                    else
                    {
                        _eventBrokerService.UnSubscribe(subscriptionID, TMW_SUBSCRIPTION_TOPIC,eventhandlerTellMeWhen, false);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.TW("UnSubscribeForTMWEvent exception: " + ex.Message + "\n\n" + ex.StackTrace);
            }
            if (Trace.Active) Trace.TWL("UnsubscribeForTmwEvent");
        }

        /// <summary>
        /// Drops the own-user subscription when the broker disconnects. It passes subscriptionID
        /// from the last SubscribeForEvents together with a newly created delegate instance.
        /// Per-contact subscriptions in subscriptionTable are left as they are here.
        /// </summary>
        private void UnsubscribeForEvents ()
        {
            if (_eventBrokerService != null && _eventBrokerService.IsConnected)
            {

                EventBrokerService.EventBrokerService eventBroker = _provider.EventBrokerService;
                if (eventBroker != null)
                {
                    if (eventhandlerTellMeWhen != null) eventhandlerTellMeWhen = null;
                    eventhandlerTellMeWhen = new EventHandler<EventBrokerEventArgs>(TellMeWhenService_TmwEvent);

                    eventBroker.UnSubscribe(subscriptionID, TMW_SUBSCRIPTION_TOPIC, eventhandlerTellMeWhen, true);
                }
                else
                {
                    if (Trace.Active) Trace.TW("Unable to subscribe for changes on own presence status.");
                }
            }
            else
            {
                if (Trace.Active) Trace.TW("Unable to subscribe for TMW events. Professional service is not ready");
            }

        }

        /// <summary>
        /// Tell me when events from the EventBroker
        /// </summary>
        public void EventBroker__TellMeWhenEvent(object sender, EventBrokerEventArgs e)
        {
            // execute action associated to the tell-me-when if any
            if (Trace.Active) Trace.TWE("EventBroker__TellMeWhenEvent");
            // Looks up the local entry by the event's observation id and acts on the lower-cased
            // cause: "time expired" deletes the entry, and "condition met" hands it to
            // TakeActionOnTMWConditionMet. Other causes do nothing, and any exception goes to
            // Failure.DoDevelopmentRequest.
            try
            {
                string eventCause = null;
                string obsId = null;

                string observedUser = null;

                // The as cast yields null for any other event DTO type, and such events are
                // ignored.
                TmwConditionMetEvent tempEvent = e.EventDto as TmwConditionMetEvent;
                if (tempEvent != null)
                {
                    eventCause = tempEvent.eventCause;
                    obsId = tempEvent.observationId;
                    observedUser = tempEvent.observedUser;


                    // All three fields are required; an event missing any of them is ignored.
                    if (observedUser != null && eventCause != null && obsId != null)
                    {
                        // retrieve tmw stored locally
                        TellMeWhenInfo tellmeWhenInfo = GetTellMeWhen(obsId);


                        // act according to the event
                        if (tellmeWhenInfo != null && obsId != null)
                        {
                            // check cause type
                            if (eventCause.ToLower() == "time expired")
                            {
                                if (Trace.Active) Trace.TW("EventBrokerService TellMeWhenEvent Received. time expired for tmw for contact " + observedUser);
                                DeleteEntry(tellmeWhenInfo.TellMeWhenID);
                            }
                            // Causes are compared after ToLower, so "Condition Met" also matches.
                            // The two checks are independent, but a cause can match only one of
                            // them.
                            if (eventCause.ToLower() == "condition met")
                            {
                                if (Trace.Active) Trace.TW("EventBrokerService TellMeWhenEvent Received. condition met for tmw for contact " + observedUser);
                                TakeActionOnTMWConditionMet(tellmeWhenInfo);
                            }
                        }
                        else
                        {
                            // With a non-empty id and no local entry, the event is only traced;
                            // the branch below is reached only when obsId is empty.
                            if (tellmeWhenInfo == null && obsId != null && obsId.Length > 0)
                            {
                                if (Trace.Active) Trace.TW("EventBrokerService Duplicate TellMeWhenEvent Received. TellMeWhen not in local store. condition met for tmw for contact " + observedUser);
                            }
                            else // has to be a new condition created
                            {
                                TellMeWhenInfo tmw = new TellMeWhenInfo();
                                tmw.ContactUserID = observedUser;
                                string key = "SymUserId";
                                // The contact is found by its SymUserId custom field equal to the
                                // observed user.
                                Contact[] contacts = ContactManager.Contacts.GetItemByCustomFields(key, tmw.ContactUserID);
                                tmw.ContactInfo = contacts[0];
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Failure.DoDevelopmentRequest(x);
            }
            if (Trace.Active) Trace.TWL("EventBroker__TellMeWhenEvent");
        }

        /// <summary>
        /// Subscribes the own-user filter again whenever the broker reconnects.
        /// </summary>
        private void EventBrokerService_Connected(object sender, EventArgs e)
        {
            SubscribeForEvents();
        }
        private void eventBrokerService_Disconnected(object sender, EventArgs e)
        {
            UnsubscribeForEvents();
        }

        /// <summary>
        /// IsConnected is cleared before Stopp, so the flag already reads false while the threads
        /// and the task queue shut down.
        /// </summary>
        private void Provider_Disconnected(object sender, EventArgs e)
        {
            if (Trace.Active) Trace.TWE("Provider_Disconnected", "");
            IsConnected = false;
            Stopp();
            if (Trace.Active) Trace.TWL("Provider_Disconnected");
        }

        /// <summary>
        /// Runs on every presence reconnect. Start registers the info item again and restarts the
        /// threads, and StartServiceTask then reloads everything from the server.
        /// </summary>
        private void Provider_Connected(object sender, EventArgs e)
        {
            if (Trace.Active) Trace.TWE("Provider_Connected", "");
          
            Start();

            if (Trace.Active) Trace.TWL("Provider_Connected");
        }

        /// <summary>
        /// The worker thread starts before the start-delegate thread, so the Added, Updated and
        /// Deleted tasks queued while StartServiceTask reloads the store have a running consumer.
        /// The task queue is created only when missing, so repeated Start calls keep a single
        /// queue.
        /// </summary>
        private void Start()
        {
            if (Trace.Active) Trace.TWE("Start", "");
           

            _provider.AddInfoItem(m_Infoitem);

            eventHandler.Start();
            m_StartDelegateThread.Start();

            if (m_taskQueue == null)
            {
                m_taskQueue = new Siemens.Runtime.Threading.TaskQueue("CreateTellMeWhenTaskQueue", 10);
                m_taskQueue.Start();
            }
            if (Trace.Active) Trace.TWL("Start");            
        }

        /// <summary>
        /// Stops the start thread and the worker, then disposes the task queue. It empties
        /// subscriptionTable without calling UnSubscribe, so the next reload calls Subscribe again
        /// for every contact. The local store is kept and is reconciled with the server on the next
        /// start.
        /// </summary>
        private void Stopp()
        {
            if (Trace.Active) Trace.TWE("Stopp-->", "");
            _provider.RemoveInfoItem(m_Infoitem);

            m_StartDelegateThread.Stop();
            eventHandler.Shutdown();

            if (m_taskQueue != null)
            {
                m_taskQueue.Stop();
                m_taskQueue.Dispose();
                m_taskQueue = null;
            }
            subscriptionTable.Clear();
            if (Trace.Active) Trace.TWL("Stopp<--");
        }

        /// <summary>
        /// Tell me when events from the OC event broker
        /// </summary>
        private void TellMeWhenService_TmwEvent(object sender, EventBrokerEventArgs e)
        {
            // Handler registered with the broker for both the own-user and the per-contact
            // subscriptions. Only TmwConditionMetEvent DTOs with a non-empty cause are forwarded;
            // null arguments and other DTO types are dropped, and exceptions are traced.
            if (Trace.Active) Trace.TW("Received a TellMeWhen event, check the type of event and forward it.");
            if (e != null)
            {
                // dynamic cast according to event type
                try
                {
                    // retrieve the cause
                    string eventCause = null;


                    TmwConditionMetEvent tmwEvent = e.EventDto as TmwConditionMetEvent;
                    if (tmwEvent != null)
                    {
                        eventCause = tmwEvent.eventCause;
                        if (!String.IsNullOrEmpty(eventCause))
                        {
                            TellMeWhenService_ObservationConditionMet(tmwEvent);
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (Trace.Active) Trace.DoException(ex);
                }
            }
        }

        /// <summary>
        /// Tell me when - TmwConditionMetEvent
        /// </summary>
        private void TellMeWhenService_ObservationConditionMet(TmwConditionMetEvent e)
        {
            
            // Resolves the observed user to a contact through the directory, with at most one
            // result, before acting on the cause. This lookup sits outside the try, so its
            // exceptions reach the catch in TellMeWhenService_TmwEvent. Nothing happens unless the
            // three event fields and the contact list are all non-null.
            if (Trace.Active) Trace.TW("Received a TellMeWhen-ObservationConditionMet event. Map the info and inform all registered clients.");
            if (e != null)
            {
              
                IList<Contact> contacts = null;
                if (ContactDirectoryService != null)
                {                    
                    contacts = ContactDirectoryService.SearchByUserId(e.observedUser, 1, true);
                    if (contacts == null)
                    {
                        if (Trace.Active) Trace.TW("TellMeWhen-ObservationConditionMet - contact not found!");
                    }
                }
                try
                {
                    string observedUser = null;
                    string eventCause = null;
                    string obsId = null;

                    TmwConditionMetEvent tmwEvent = e;
                    if (tmwEvent != null)
                    {
                        eventCause = tmwEvent.eventCause;
                        obsId = tmwEvent.observationId;
                        observedUser = tmwEvent.observedUser;
                    }
                    if (observedUser != null && eventCause != null && obsId != null && contacts != null)
                    {
                        // This object carries only the contact and, in ObservingUserID, the
                        // observation id. It is used only as the argument of the Triggered event
                        // and is not stored.
                        TellMeWhenInfo tnew = new TellMeWhenInfo();
                        tnew.ObservingUserID = tmwEvent.observationId;
                        tnew.ContactInfo = contacts[0];
                        if (tnew != null && obsId != null)
                        {
                            // On "condition met" only the Triggered event is raised here; the
                            // local entry and the contact's subscription stay, unlike in
                            // TakeActionOnTMWConditionMet.
                            if (eventCause.ToLower() == "condition met")
                            {
                                // inform all registered plugins
                                FireNotificationTriggeredEvent(tnew);
                                if (Trace.Active) Trace.TW("TellMeWhen-ObservationConditionMet Fired");

                            }
                            else if (eventCause.ToLower() == "create")
                            {
                                // "create" reads the full observation list again and keeps the
                                // matching one. UpdateEntry then inserts it, or refreshes it if
                                // already present, so a repeated create event for the same id only
                                // updates the entry.
                                ObservationId observationID = new ObservationId();                                
                                observationID.observationId = obsId;
                                ObservationData obsData = GetObservationFromServer(observationID);
                                if (Trace.Active) Trace.TW("TellMeWhen-ObservationConditionMet Create - ID=" + obsId);
                                if (obsData != null)
                                {
                                        UpdateEntry(ConvertObservationDataTOTellMeWhenInfo(obsData));
                                }
                            }
                            else if (eventCause.ToLower() == "time expired")
                            {
                                if (Trace.Active) Trace.TW("TellMeWhen-ObservationConditionMet TimeExpired - ID=" + obsId);
                                // DeleteEntry does nothing for an id that is not in the store, so
                                // an expiry for an already-removed entry has no effect.
                                DeleteEntry(obsId);
                            }
                            else
                            {
                                if (Trace.Active) Trace.TW("TellMeWhenService_ObservationConditionMet - unknow event!");
                            }
                        }
                    }

                }
                catch (Exception x)
                {
                    Failure.DoDevelopmentRequest(x);
                }
            }
        }

		#endregion constructor and destructor
      

		#region Properties
        public ITellMeWhenManagement TellMeWhenManagement
        {
            get
            {
                // Null until StartServiceTask has run at least once.
                return _tellMeWhenManagement;
            }
        }
		#endregion Properties

		#region Private Methods

        private void InitService()
        {
            // get tell-me-whens from the tell-me-when server
            if (Trace.Active) Trace.TWE("InitService");
            // Called by StartServiceTask after the lookup tables are built, because the reload
            // converts server data through them.
            GetTellMeWhenListFromSymphoniaAndUpdateHashTable();
            if (Trace.Active) Trace.TWL("InitService");
        }

        /// <summary>
        /// Reconciles the store with the server. Every returned observation is inserted or updated
        /// and its contact subscribed, and any local entry whose id the server no longer returns is
        /// deleted. Example: store {A, B}, server returns {B, C}; B is updated, C added and A
        /// deleted, leaving {B, C}. Any exception, including a null list from GetObservations, is
        /// traced and ends the pass, skipping later items and the deletions.
        /// </summary>
        private void GetTellMeWhenListFromSymphoniaAndUpdateHashTable()
        {
            if (Trace.Active) Trace.TWE("GetTellMeWhenListFromSymphoniaAndUpdateHashTable");

            try
            {
                ObservingUser observingUser = new ObservingUser();
                observingUser.observingUser = _servletConnectorService.MyOwnUserId;

                ObservationData[] obsDataArray = _tellMeWhenManagement.GetObservations(observingUser);

                // drop all elements which are not in the new data set in the end

                // load current hastable into the new one
                Dictionary<string, TellMeWhenInfo> tmwDictionaryRemove = new Dictionary<string, TellMeWhenInfo>();
                // Entries are copied into a separate dictionary because DeleteEntry changes
                // m_dictionaryTellMeWhen; deleting while enumerating it directly would make the
                // enumerator throw.
                foreach (KeyValuePair<string, TellMeWhenInfo> tmwPair in m_dictionaryTellMeWhen)
                {
                    tmwDictionaryRemove.Add(tmwPair.Key, tmwPair.Value);
                }

                //update hashtable
                foreach (ObservationData obsData in obsDataArray)
                {
                    // convert the returned list into tell me when objects
                    AddEntry(ConvertObservationDataTOTellMeWhenInfo(obsData));

                    //Subscribe to tmw event for contacts
                    SubscribeForTmwEvent(obsData.observedUser.observedUser);

                    // Observations the server still has are taken out of the removal set.
                    // SubscribeForTmwEvent above skips contacts already in subscriptionTable, so
                    // repeated reloads add no duplicate subscriptions.
                    if (tmwDictionaryRemove.ContainsKey(obsData.observationId.observationId))
                    {
                        tmwDictionaryRemove.Remove(obsData.observationId.observationId);
                    }                    
                }

                // delete all removed observations
                foreach (TellMeWhenInfo tmw in tmwDictionaryRemove.Values)
                {
                    if (tmw != null)
                    {
                        DeleteEntry(tmw.TellMeWhenID);
                    }
                }

                
            }
            catch (Exception  ex)
            {
                if (Trace.Active) Trace.TW("TellMeWhenService.GetTellMeWhenListFromSymphoniaAndUpdateHashTable  exception: " + ex.Message + "\n\n" + ex.StackTrace);
            }
            if (Trace.Active) Trace.TWL("GetTellMeWhenListFromSymphoniaAndUpdateHashTable");
        }

        /// <summary>
        /// Rebuilds all four lookup tables from scratch on every start, so each call produces new
        /// TriggerType, TriggerValue and notification type instances. Keys are ID strings.
        /// Hashtable enumeration order is unspecified, so the arrays returned by the Get* query
        /// methods need not follow the order of the Add calls.
        /// </summary>
        private void InitTriggerTypesAndVAlues()
        {
            if (Trace.Active) Trace.TWE("InitTriggerTypesAndValues");
            triggerTypeTable = new Hashtable();
            triggerValueMediaTable = new Hashtable();
            triggerValuePresenceTable = new Hashtable();
            tmwNotificationTypeTable = new Hashtable();

            // TRIGGER TYPES
            triggerTypeVoiceAvailability = new TriggerType("0", l_tmwTriggerTypeVoiceAvailability);
            triggerTypeTable.Add(triggerTypeVoiceAvailability.ID, triggerTypeVoiceAvailability);
            
            triggerTypePresenceAvailability = new TriggerType("1", l_tmwTriggerTypePresenceAvailability);
            triggerTypeTable.Add(triggerTypePresenceAvailability.ID, triggerTypePresenceAvailability);
            
            // TRIGGER VALUES - MEDIA
            triggerValueMediaUnknownMediaStatus = new TriggerValue("0", l_tmwTriggerValueMediaUnknownMediaStatus);
            triggerValueMediaAvailableMediaStatus = new TriggerValue("1", l_tmwTriggerValueMediaAvailableMediaStatus);
            triggerValueMediaBusyMediaStatus = new TriggerValue("2", l_tmwTriggerValueMediaBusyMediaStatus);
            triggerValueMediaOfflineMediaStatus = new TriggerValue("3", l_tmwTriggerValueMediaOfflineMediaStatus);

            triggerValueMediaTable.Add(triggerValueMediaUnknownMediaStatus.ID, triggerValueMediaUnknownMediaStatus);
            triggerValueMediaTable.Add(triggerValueMediaAvailableMediaStatus.ID, triggerValueMediaAvailableMediaStatus);
            triggerValueMediaTable.Add(triggerValueMediaBusyMediaStatus.ID, triggerValueMediaBusyMediaStatus);
            triggerValueMediaTable.Add(triggerValueMediaOfflineMediaStatus.ID, triggerValueMediaOfflineMediaStatus);
            
            // TRIGGER VALUES - PRESENCE

            switch(_provider.UserPresenceService.DeploymentMode)
            {
                // Presence IDs differ by deployment mode, and osc and osc_with_ocsfe share one
                // set. For osp and unknown modes only a development request is raised and no
                // presence value is assigned, so the Add calls below use whatever those fields
                // already hold.
                case DeploymentMode.osc:
                case DeploymentMode.osc_with_ocsfe:
                    triggerValuePresenceAvailablePresenceStatus = new TriggerValue("10", l_tmwTriggerValueOSCPresenceAvailablePresenceStatus);
                    triggerValuePresenceBeRightBackPresenceStatus = new TriggerValue("2", l_tmwTriggerValueOSCPresenceBeRightBackPresenceStatus);
                    triggerValuePresenceInMeetingPresenceStatus = new TriggerValue("5", l_tmwTriggerValueOSCPresenceInMeetingPresenceStatus);
                    triggerValuePresenceDoNotDisturbPresenceStatus = new TriggerValue("1", l_tmwTriggerValueOSCPresenceDoNotDisturbPresenceStatus);
                    triggerValuePresenceBusyPresenceStatus = new TriggerValue("4", l_tmwTriggerValueOSCPresenceBusyPresenceStatus);
                    triggerValuePresenceUnavailablePresenceStatus = new TriggerValue("3", l_tmwTriggerValueOSCPresenceUnavailablePresenceStatus);
                    break;
                case DeploymentMode.ocs:
                    triggerValuePresenceAvailablePresenceStatus = new TriggerValue("3500", l_tmwTriggerValueOCSPresenceAvailablePresenceStatus);
                    triggerValuePresenceBeRightBackPresenceStatus = new TriggerValue("12500", l_tmwTriggerValueOCSPresenceBeRightBackPresenceStatus);
                    triggerValuePresenceInMeetingPresenceStatus = new TriggerValue("15500", l_tmwTriggerValueOCSPresenceInMeetingPresenceStatus);
                    triggerValuePresenceDoNotDisturbPresenceStatus = new TriggerValue("9500", l_tmwTriggerValueOCSPresenceDoNotDisturbPresenceStatus);
                    triggerValuePresenceBusyPresenceStatus = new TriggerValue("6500", l_tmwTriggerValueOCSPresenceBusyPresenceStatus);
                    triggerValuePresenceUnavailablePresenceStatus = new TriggerValue("18500", l_tmwTriggerValueOCSPresenceUnavailablePresenceStatus);
                    break;
                case DeploymentMode.osp:
                    Failure.DoDevelopmentRequest("unsupported deployment mode: " + _provider.UserPresenceService.DeploymentMode.ToString());
                    break;
                default:
                    Failure.DoDevelopmentRequest("unknown deployment mode: " + _provider.UserPresenceService.DeploymentMode.ToString());
                    break;
            }

            // Hashtable.Add throws on a duplicate key; the six IDs within each mode are distinct,
            // so every Add gets its own key.
            triggerValuePresenceTable.Add(triggerValuePresenceAvailablePresenceStatus.ID, triggerValuePresenceAvailablePresenceStatus);
            triggerValuePresenceTable.Add(triggerValuePresenceDoNotDisturbPresenceStatus.ID, triggerValuePresenceDoNotDisturbPresenceStatus);
            triggerValuePresenceTable.Add(triggerValuePresenceBeRightBackPresenceStatus.ID, triggerValuePresenceBeRightBackPresenceStatus);
            triggerValuePresenceTable.Add(triggerValuePresenceBusyPresenceStatus.ID, triggerValuePresenceBusyPresenceStatus);
            triggerValuePresenceTable.Add(triggerValuePresenceInMeetingPresenceStatus.ID, triggerValuePresenceInMeetingPresenceStatus);
            triggerValuePresenceTable.Add(triggerValuePresenceUnavailablePresenceStatus.ID, triggerValuePresenceUnavailablePresenceStatus);


            // NOTIFICATION TYPE
            tmwNotificationTypeEmail = new TellMeWhenNotificationType("1", l_tmwNotificationTypeEmail);
            tmwNotificationTypePopup = new TellMeWhenNotificationType("3", l_tmwNotificationTypePopup);
            tmwNotificationTypeConnect = new TellMeWhenNotificationType("4", l_tmwNotificationTypeConnect);

            tmwNotificationTypeTable.Add(tmwNotificationTypeEmail.ID, tmwNotificationTypeEmail);
            tmwNotificationTypeTable.Add(tmwNotificationTypePopup.ID, tmwNotificationTypePopup);
            tmwNotificationTypeTable.Add(tmwNotificationTypeConnect.ID, tmwNotificationTypeConnect);

            if (Trace.Active) Trace.TWL("InitTriggerTypesAndValues");
        }

        /// <summary>
        /// Body of the start-delegate thread. It creates the management client again on each pass
        /// until the provider reports KeepConnected, sleeping one second per pass while it does
        /// not. Since result is always successful here, KeepConnected alone ends the loop: if it
        /// turns true on the third pass, three clients are created over about two seconds. A thread
        /// abort is swallowed; other exceptions go to Failure.DoStackTrace only while tracing.
        /// </summary>
        private void StartServiceTask()
        {
            if (Trace.Active) Trace.TWE("StartServiceTask");
            try
            {
                if (_provider != null)
                {
                    ServiceResultArgs result;
                    do
                    {
                        _tellMeWhenManagement = null;                                                                        
                            _tellMeWhenManagement = new TellMeWhenManagement(_servletConnectorService);
						result = new ServiceResultArgs(true);
                        if (!_provider.KeepConnected) Thread.Sleep(1000);

                    } while (!_provider.KeepConnected || !result.Successful);

                    if (result.Successful)
                    {
                        // The tables must be built before InitService, because converting server
                        // observations looks up trigger values and notification types in them.
                        InitTriggerTypesAndVAlues();
                        InitService();

                        #region License Service
                        // INDIVIDUAL SERVICE LICENSE CHECK
                        ILicenseService licenseService = (Siemens.Platform.Services.Service.GetService(typeof(ILicenseService)) as ILicenseService);

                        if (licenseService == null)
                        {
                            m_Infoitem.ChangeTo(ComponentStates.Error, _licenseErrorServiceUnavailable);

                            if (Trace.Active) Trace.TW("Tell me when service StartServiceTask() (L) - could't find license service");
                        }
                        else
                        {
                            m_license = licenseService.RequestLicense("Siemens.OptiClient.SharedServices.TellMeWhenService");
                            if (m_license == null)
                            {
                               
                                if (Siemens.Diagnostics.Trace.Active)
                                {
                                    m_Infoitem.ChangeTo(ComponentStates.Error, _licenseErrorServiceUnavailable);

                                    if (Trace.Active) Trace.TW("TellMeWhenService.InitializeServiceTask.RequestLicencse (L) - _license(Siemens.OptiClient.SharedServices.TellMeWhenService) == null");
                                }
                            }
                            else
                            {
                                
                                // A Valid state and an expiry date of today or later are both
                                // required. An expiry at midnight today still counts, because it
                                // is compared with the date part of now.
                                if (m_license.State == LicenseState.Valid &&
                                    m_license.ExpireDate >= DateTime.Now.Date)
                                {
                                    LicenseTellMeWhen = true;
                                }
                            }
                        }
                        #endregion

                        // Start OK
                        m_Infoitem.ChangeTo(ComponentStates.Running, "", "");
                        // Runs after the license block on every completed start, so the info item
                        // is set to Running and IsConnected to true even when an Error state was
                        // set above.
                        IsConnected = true;
                    }
                }
            }
            catch (ThreadAbortException)// not an exception, this is only a thread abort
            {
            }
            catch (Exception x)
            {
                if (Trace.Active) Failure.DoStackTrace(x);
            }

            if (Trace.Active) Trace.TWL("StartServiceTask");
        }

        

        /// <summary>
        /// Handles a met condition for an entry already in the store. It raises Triggered only when
        /// the entry's notification type ID is "3", then deletes the entry and removes the
        /// contact's subscription, so a later event for the same id finds no local entry.
        /// </summary>
        private void TakeActionOnTMWConditionMet(TellMeWhenInfo tellmeWhenInfo)
        {            
            if (tellmeWhenInfo != null && tellmeWhenInfo.NotificationType.ID.Equals("3"))
            {
                FireNotificationTriggeredEvent(tellmeWhenInfo);
            }
            //remove it from local store
            DeleteEntry(tellmeWhenInfo.TellMeWhenID);
            // unsubscribe for the conatct
            UnsubscribeForTmwEvent(tellmeWhenInfo.ContactUserID);
        }

        /// <summary>
        /// Fetches the user's whole observation list and scans it for the given id, so each lookup
        /// costs one full list request. The last matching element wins. The result is null when
        /// nothing matches, when the list is null, or when the request throws; the exception is
        /// only traced.
        /// </summary>
        private ObservationData GetObservationFromServer(ObservationId observationID)
        {
            ObservationData obsData = null;
            if(Trace.Active) Trace.TWE("GetObservationFromServer");

            try
            {
                ObservingUser observingUser = new ObservingUser();
                observingUser.observingUser = _servletConnectorService.MyOwnUserId;

                // get list from tell-me-when server
                ObservationData[] obsDataArray = _tellMeWhenManagement.GetObservations(observingUser);

                if (obsDataArray != null)
                {
                    foreach (ObservationData obsDa in obsDataArray)
                    {
                        if (obsDa.observationId.observationId == observationID.observationId)
                        {
                            obsData = obsDa;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.TW("TellMeWhenService.GetObservationFromServer  exception: " + ex.Message + "\n\n" + ex.StackTrace);
            }
            if (Trace.Active) Trace.TWL("GetObservationFromServer");
            return obsData;
        }

        /// <summary>
        /// Builds a TellMeWhenInfo from server data using the lookup tables. The media branch
        /// applies only when the media type is 0. The presence branch applies when the user state
        /// is non-zero and overrides the media result if both are set. Example in osc mode:
        /// observedUserState 10 gives key "10" and the Available presence value; a number with no
        /// table entry leaves TriggerValue null.
        /// </summary>
        private TellMeWhenInfo ConvertObservationDataTOTellMeWhenInfo(ObservationData obsData)
        {
            TellMeWhenInfo tmwInfo = new TellMeWhenInfo();

            // 1) Trigger Type ---

            // if voice observation
            if(obsData.observedMediaState != null)
            {
                // integer 0 is media type
                if(obsData.observedMediaState.observedMediaType == 0)
                {
                    tmwInfo.TriggerType = triggerTypeVoiceAvailability;
                    tmwInfo.TriggerValue = (TriggerValue)triggerValueMediaTable[obsData.observedMediaState.observedMediaState.ToString()];
                }
            }

            // if presence observation
            if(obsData.observedUserState != null && obsData.observedUserState.observedUserState != 0)
            {
                tmwInfo.TriggerType = triggerTypePresenceAvailability;
                tmwInfo.TriggerValue = (TriggerValue)triggerValuePresenceTable[obsData.observedUserState.observedUserState.ToString()];
            }

            // 2) contact                     
            tmwInfo.ContactUserID = obsData.observedUser.observedUser;                                            

            // 3) expiryTime
            try
            {
                // expiryDateTime is parsed with DateTime.Parse under the current culture. Text
                // that cannot be parsed is traced, the expiry stays unset, and the rest of the
                // conversion goes on.
                if (obsData.expiryDateTime != null)
                {
                    DateTime currentDate = DateTime.Parse(obsData.expiryDateTime);

                    tmwInfo.NotificationExpiryDateTime = currentDate;
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.TW("TellMeWhenService.ConvertObservationDataTOTellMeWhenInfo  exception while datetime conversion from tell me when service: " + ex.Message + "\n\n" + ex.StackTrace);
            }

            // 4) Notification Type
            tmwInfo.NotificationType = (TellMeWhenNotificationType)tmwNotificationTypeTable[obsData.notificationType.notificationType.ToString()];                                                                                  

            // 5) email cannot be parsed back from server data
            
            // 6) observing user ID
            tmwInfo.ObservingUserID = obsData.observingUser.observingUser;

            // 7) tell me when ID
            tmwInfo.TellMeWhenID = obsData.observationId.observationId;

            // 8) contact
            if (tmwInfo.ContactUserID != null && tmwInfo.ContactUserID != string.Empty && ContactDirectoryService != null)
            {
                // The contact is looked up in the directory only when the user id is non-empty and
                // the directory exists; with no match, ContactInfo stays unset.
                IList<Contact> contacts = ContactDirectoryService.SearchByUserId(tmwInfo.ContactUserID, 1, false);
                if (contacts != null && contacts.Count > 0) tmwInfo.ContactInfo = contacts[0];
            }
            
            return tmwInfo;
        }

        /// <summary>
        /// Builds the server request from a TellMeWhenInfo. The trigger type is matched by
        /// reference against the current instances: voice sends media type and state, and presence
        /// sends the user state, each setting the other to null. The observed user comes from the
        /// contact's SymUserId custom field, and the observing user is always the current user.
        /// Notification and trigger value IDs go through Int32.Parse, so a non-numeric ID throws
        /// FormatException.
        /// </summary>
        private ObservationData ConvertTellMeWhenDataToObservationData(TellMeWhenInfo tellMeWhenInfo)
        {
            ObservationData obsData = new ObservationData();


            // EXPIRY TIME - the expiry date time is calculated on the server
            ExpiryTime expiryTime = new ExpiryTime();            
            
            // more than a day or a negative expiry is sent as -1 (indefinite)
            expiryTime.expiryTime = (long)tellMeWhenInfo.SetTMWExpiry.TotalMinutes;
            // The cast to long truncates: 90.7 minutes is sent as 90 and exactly 1440 stays 1440,
            // while 1440.5 or more, or any negative span, becomes -1.
            if (tellMeWhenInfo.SetTMWExpiry.TotalMinutes > 1440 || tellMeWhenInfo.SetTMWExpiry.Ticks <= -1)
            {
                expiryTime.expiryTime = -1;
            }
            obsData.expiryTime = expiryTime;

            NotificationType notificationType = new NotificationType();
            notificationType.notificationType = Int32.Parse(tellMeWhenInfo.NotificationType.ID);
            obsData.notificationType = notificationType;

            // check what kind of TMW this is...
            ObservedMediaState colObsMedState = new ObservedMediaState();

            if (tellMeWhenInfo.TriggerType == triggerTypeVoiceAvailability)
            {
                colObsMedState.observedMediaType = Int32.Parse(triggerTypeVoiceAvailability.ID);
                colObsMedState.observedMediaState = Int32.Parse(tellMeWhenInfo.TriggerValue.ID);
                obsData.observedUserState = null;

                obsData.observedMediaState = colObsMedState;
            }

            if (tellMeWhenInfo.TriggerType == triggerTypePresenceAvailability)
            {
                obsData.observedMediaState = null;
                // create User Colab TrackingState Object
                ObservedUserState colObsUsrState = new ObservedUserState();
                colObsUsrState.observedUserState = Int32.Parse(tellMeWhenInfo.TriggerValue.ID);
                obsData.observedUserState = colObsUsrState;
            }
            // OBSERVED USER
            string key = "SymUserId";
            ObservedUser observedUser = new ObservedUser();
            // ContactInfo and its CustomFields must be set, since the SymUserId value becomes the
            // observed user.
            observedUser.observedUser = tellMeWhenInfo.ContactInfo.CustomFields[key];

            obsData.observedUser = observedUser;

            // OBSERVING USER
            ObservingUser observingUser = new ObservingUser();
            observingUser.observingUser = _servletConnectorService.MyOwnUserId;
            obsData.observingUser = observingUser;

            // OBSERVATION ID (required for delete, will be returned for modified and create as a new object)
            ObservationId observationId = new ObservationId();
            observationId.observationId = tellMeWhenInfo.TellMeWhenID;
            obsData.observationId = observationId;

            // mail (not required for web services clients (using popups))
            switch (tellMeWhenInfo.NotificationType.ID)
            {
                // For type "1" the mail text is generated from the default templates with the
                // contact's SymUserId, then cut to 128 characters for the subject and 255 for the
                // body. Other types pass the caller's EmailBody and EmailSubject unchanged.
                case "1":
                    string mailBody = String.Format(l_tmwNotificationDefaultEmailBody, tellMeWhenInfo.ContactInfo.CustomFields[key]);
                    string mailSubject = String.Format(l_tmwNotificationDefaultEmailSubject, tellMeWhenInfo.ContactInfo.CustomFields[key]);

                    if (mailSubject != null && mailSubject.Length > 128) mailSubject = mailSubject.Remove(128);
                    obsData.mailSubject = mailSubject;

                    if (mailBody != null && mailBody.Length > 255)
                    {
                        mailBody = mailBody.Remove(255);
                    }
                    obsData.mailBody = mailBody;
                    break;
                case "3":
                    obsData.mailBody = tellMeWhenInfo.EmailBody;
                    obsData.mailSubject = tellMeWhenInfo.EmailSubject;                    
                    break;
                default:
                    obsData.mailBody = tellMeWhenInfo.EmailBody;
                    obsData.mailSubject = tellMeWhenInfo.EmailSubject;
                    break;
            }
            return obsData;
        }
		#endregion Private Methods

        #region TMW store

        /// <summary>
        /// Initialize internal TMW store
        /// </summary>
        private void InitTellMeWhenStore()
        {
            // Replaces the dictionary created by the field initializer; it is called once from the
            // constructor, before Start can hand the store to other threads.
            m_dictionaryTellMeWhen = new Dictionary<string, TellMeWhenInfo>();
        }
        /// <summary>
        /// Empty the internal store.
        /// </summary>
        private void Clear()
        {
            // Calls Clear on every stored entry and empties the dictionary without raising Deleted
            // events.
            if (m_dictionaryTellMeWhen != null)
            {
                foreach (TellMeWhenInfo tmw in m_dictionaryTellMeWhen.Values)
                {
                    if (tmw != null)
                    {
                    }
                    tmw.Clear();
                }
                m_dictionaryTellMeWhen.Clear();
            }
        }



        /// <summary>
        /// Gets a tell me when for a particular contact.
        /// </summary>
        /// <param name="sSymUserId"></param>
        /// <returns></returns>
        private TellMeWhenInfo GetTellMeWhenByObservedUser(string sSymUserId)
        {
            // Linear scan for the first entry whose ContactUserID equals the given id, ignoring
            // case through ToLowerInvariant: "AbC" finds an entry stored as "abc". Returns null
            // when no entry matches.
            TellMeWhenInfo tmw = null;
            foreach (TellMeWhenInfo tmwCheck in m_dictionaryTellMeWhen.Values)
            {
                if (tmwCheck != null && tmwCheck.ContactUserID.ToLowerInvariant() == sSymUserId.ToLowerInvariant())
                {
                    tmw = tmwCheck;
                    break;
                }
            }

            return (tmw);
        }

        /// <summary>
        /// Gets a tell me when by id.
        /// </summary>
        /// <param name="tellMeWhenID"></param>
        /// <returns></returns>
        private TellMeWhenInfo GetTellMeWhen(string tellMeWhenID)
        {
            // return null if value is null
            if (tellMeWhenID == null) return null;

            // TryGetValue leaves the result null for an unknown id, so callers test for null
            // instead of catching an exception.
            TellMeWhenInfo tellMeWhen = null;
            m_dictionaryTellMeWhen.TryGetValue(tellMeWhenID, out tellMeWhen);
            return tellMeWhen;
        }
        /// <summary>
        /// Gets all TMW.
        /// </summary>
        /// <returns></returns>
        private TellMeWhenInfo[] GetTellMeWhenList()
        {
            // Copies the values into a new array under the store lock, so callers can iterate it
            // while entries are added or removed. The elements are the stored objects themselves,
            // so later field updates by InsertEntry still show through.
            lock (m_dictionaryTellMeWhen)
            {
                TellMeWhenInfo[] arrTellMeWhen = new TellMeWhenInfo[m_dictionaryTellMeWhen.Count];
                m_dictionaryTellMeWhen.Values.CopyTo(arrTellMeWhen, 0);
                return (arrTellMeWhen);
            }
        }
        /// <summary>
        /// Gets the internal TMW table.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, TellMeWhenInfo> GetTable()
        {
            // Returns the live dictionary rather than a copy; changes made through it bypass the
            // lock and the change events.
            return (m_dictionaryTellMeWhen);
        }
        /// <summary>
        /// See if we have an entry.
        /// </summary>
        /// <param name="tellMeWhenID"></param>
        /// <returns></returns>
        private bool Contains(string tellMeWhenID)
        {
            // Dictionary.ContainsKey throws ArgumentNullException for a null id.
            return (m_dictionaryTellMeWhen.ContainsKey(tellMeWhenID));
        }
        /// <summary>
        /// Add an entry.
        /// </summary>
        /// <param name="tellMeWhen"></param>
        private void AddEntry(TellMeWhenInfo tellMeWhen)
        {
            // our insert is supposed to update things, so just call...
            InsertEntry(tellMeWhen);
        }
        /// <summary>
        /// Insert or update.
        /// </summary>
        /// <param name="tellMeWhen"></param>
        private void InsertEntry(TellMeWhenInfo tellMeWhen)
        {
            // Insert-or-update keyed by TellMeWhenID; a null entry or id throws before the lock.
            // For an existing id, the listed values are copied into the stored object, which keeps
            // its identity for anyone holding it; the email texts and other unlisted fields keep
            // their stored values. The Updated event carries the incoming object, not the stored
            // one. Any failure inside is traced and replaced by a generic exception, so the caller
            // loses the original message.
            if (tellMeWhen == null || tellMeWhen.TellMeWhenID == null)
            {
                Exception se = new Exception("Invalid data!  Cannot add/update tell me when");
                throw se;
            }

            try
            {
                lock (m_dictionaryTellMeWhen)
                {
                    // An empty store takes the plain add path.
                    if (m_dictionaryTellMeWhen.Count == 0)
                    {
                        m_dictionaryTellMeWhen.Add(tellMeWhen.TellMeWhenID, tellMeWhen);
                        // Fire* calls only enqueue tasks, so listeners run later on the worker
                        // thread and not under this lock.
                        FireTellMeWhenAddedEvent(tellMeWhen);
                        return;
                    }

                    if (m_dictionaryTellMeWhen.ContainsKey(tellMeWhen.TellMeWhenID))
                    {
                        TellMeWhenInfo tellMeWhenInfo = m_dictionaryTellMeWhen[tellMeWhen.TellMeWhenID];
                        // update the entry

                        tellMeWhenInfo.TriggerType = tellMeWhen.TriggerType;
                        tellMeWhenInfo.TriggerValue = tellMeWhen.TriggerValue;
                        tellMeWhenInfo.ContactUserID = tellMeWhen.ContactUserID;
                        tellMeWhenInfo.ContactInfo = tellMeWhen.ContactInfo;
                        tellMeWhenInfo.NotificationExpiryDateTime = tellMeWhen.NotificationExpiryDateTime;
                        tellMeWhenInfo.NotificationType = tellMeWhen.NotificationType;
                        tellMeWhenInfo.ObservingUserID = tellMeWhen.ObservingUserID;

                        m_dictionaryTellMeWhen[tellMeWhen.TellMeWhenID] = tellMeWhenInfo;
                        FireTellMeWhenUpdatedEvent(tellMeWhen);
                    }
                    else
                    {
                        // add the entry
                        m_dictionaryTellMeWhen.Add(tellMeWhen.TellMeWhenID, tellMeWhen);
                        FireTellMeWhenAddedEvent(tellMeWhen);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.TW("TellMeWhenService.InsertEntry from internal store  " + ex.StackTrace);
                Exception se = new Exception("Cannot add/update tell me when!");
                throw se;
            }
        }
        /// <summary>
        /// Delete the specified entry from the store.
        /// </summary>
        /// <param name="tellMeWhenID"></param>
        private void DeleteEntry(string tellMeWhenID)
        {
            // A null id throws with the localized invalid-data text. For an id not in the store,
            // the indexer throws KeyNotFoundException, which the inner catch turns into a no-op,
            // so deleting an unknown id neither throws nor raises Deleted. Only failures outside
            // that lookup are traced and rethrown with the localized generic text.
            if (tellMeWhenID == null)
            {
                Exception se = new Exception(l_tmwDeleteInternalStoreInvalidDataError);
                throw se;
            }

            try
            {
                lock (m_dictionaryTellMeWhen)
                {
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
                        FireTellMeWhenDeletedEvent(tellMeWhen);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.TW("TellMeWhenService.DeleteEntry from internal store  " + ex.StackTrace);
                Exception se = new Exception(l_tmwDeleteInternalStoreError);
                throw se;
            }
        }
        /// <summary>
        /// Update TMW entry.
        /// </summary>
        /// <param name="tellMeWhen"></param>
        private void UpdateEntry(TellMeWhenInfo tellMeWhen)
        {
            InsertEntry(tellMeWhen);
        }
        #endregion TMW store

        #region Events
        /// <summary>
        /// Wraps the OnTellMeWhen* methods into the EventTrigger fields that the Fire* methods use;
        /// the constructor calls it before anything can fire.
        /// </summary>
        private void CreateEventDelegates()
        {
            onTellMeWhenAddedDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenAdded);
            onTellMeWhenUpdatedDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenUpdated);
            onTellMeWhenDeletedDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenDeleted);
            onTellMeWhenTriggeredDelegate = new EventTrigger<TellMeWhenListEventArgs>(OnTellMeWhenTriggered);
        }
        /// <summary>
        /// Each Fire* method pairs one of those delegates with the entry in a
        /// TellMeWhenListEventArgs and enqueues it on the worker thread; nothing is invoked on the
        /// calling thread.
        /// </summary>
        private void FireTellMeWhenAddedEvent(TellMeWhenInfo tellMeWhen)
        {
            EventTriggerTask<TellMeWhenListEventArgs> eventTask = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenAddedDelegate, new TellMeWhenListEventArgs(tellMeWhen));
            eventHandler.Enqueue(eventTask);
        }
        private void FireTellMeWhenUpdatedEvent(TellMeWhenInfo tellMeWhen)
        {
            EventTriggerTask<TellMeWhenListEventArgs> eventTask = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenUpdatedDelegate, new TellMeWhenListEventArgs(tellMeWhen));
            eventHandler.Enqueue(eventTask);
        }
        private void FireTellMeWhenDeletedEvent(TellMeWhenInfo tellMeWhen)
        {
            EventTriggerTask<TellMeWhenListEventArgs> eventTask = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenDeletedDelegate, new TellMeWhenListEventArgs(tellMeWhen));
            eventHandler.Enqueue(eventTask);
        }
        private void FireNotificationTriggeredEvent(TellMeWhenInfo tellMeWhen)
        {
            // These null checks only shape the trace text; the Triggered task is enqueued even
            // when the entry or its contact is null.
            if (Trace.Active)
            {
                if (tellMeWhen == null)
                {
                    Trace.TW("FireNotificationTriggeredEvent tellMeWhen is NULL");
                }
                else if (tellMeWhen.ContactInfo == null)
                {
                    Trace.TW("FireNotificationTriggeredEvent tellMeWhen.ContactInfo is NULL");
                }
                else if (tellMeWhen.ContactInfo.CustomFields == null)
                {
                    Trace.TW("FireNotificationTriggeredEvent tellMeWhen.ContactInfo.CustomFields is NULL");
                }
                else
                {
                    string key = "SymUserId";
                    string dispName = tellMeWhen.ContactInfo.CustomFields[key];
                    Trace.TW("FireNotificationTriggeredEvent  Event fired for UI" + dispName);     
                }
            }
            EventTriggerTask<TellMeWhenListEventArgs> eventTask = new EventTriggerTask<TellMeWhenListEventArgs>(onTellMeWhenTriggeredDelegate, new TellMeWhenListEventArgs(tellMeWhen));
            eventHandler.Enqueue(eventTask);
        }
        #endregion

        #region tmwEventDelegates
        #region Private Classes
        /// <summary>
        /// Signature matching CreateTellMeWhenTask, so m_taskQueue.Invoke can run it with a single
        /// argument.
        /// </summary>
        private delegate void CreateTellMeWhenDelegate(TellMeWhenInfo tellMeWhenInfo);
        #endregion

        #region private members
        /// <summary>
        /// Set once by CreateEventDelegates in the constructor and reused for every event task.
        /// </summary>
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenAddedDelegate;
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenUpdatedDelegate;
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenDeletedDelegate;
        private EventTrigger<TellMeWhenListEventArgs> onTellMeWhenTriggeredDelegate;
        #endregion

        #region private methods
        /// <summary>
        /// Execute a delegate on an internal thread to make sure that we do not block the caller...
        /// </summary>
        /// <param name="tellMeWhenInfo"></param>
        private void CreateTellMeWhenTask(TellMeWhenInfo tellMeWhenInfo)
        {

            // Runs on the task queue and sends the observation to the server. A returned id
            // reading conditionmet, in any case, means nothing was created, and the user is told
            // the condition is already met. Otherwise the contact is subscribed and the stored
            // entry is built from the server's copy of the new observation, so the store holds
            // server-side values such as the computed expiry date. Any failure is traced and shown
            // as a user error item rather than thrown.
            if (tellMeWhenInfo == null)
            {
                if (Trace.Active) Trace.TWL("CreateTellMeWhenTask", "tellMeWhenInfo object is null.");
                return;
            }

            bool bshowConditionAlreadyMet = false;            
            try
            {                
                ObservationData obsData = ConvertTellMeWhenDataToObservationData(tellMeWhenInfo);
                ObservationId observationId = _tellMeWhenManagement.SetObservation(obsData);

                if (observationId.observationId.ToLower().Equals("conditionmet"))
                {
                    // this is not a real error...
                    bshowConditionAlreadyMet = true;
                    if (Trace.Active) Trace.TW("TellMeWhenService.CreateTellMeWhen  condition already met so did not create tell me when for contact  " + obsData.observedUser.observedUser);
                }
                else
                {
                    // Subscribe for TMW event of the added observed user
                    SubscribeForTmwEvent(obsData.observedUser.observedUser);

                    obsData.observationId = observationId;
                    // The returned id is looked up in a fresh full list; if the new observation is
                    // not found, nothing is stored and the method returns without a user message.
                    ObservationData returnedObsData = GetObservationFromServer(observationId);
                    if (returnedObsData != null)
                    {
                        AddEntry(ConvertObservationDataTOTellMeWhenInfo(returnedObsData));
                    }
                    else
                    {
                        if (Trace.Active) Trace.TWL("CreateTellMeWhenTask", "obsvData object is null.");
                        return;
                    }
                    if (Trace.Active) Trace.TW("TellMeWhenService.CreateTellMeWhen  successfully created tmw for contact " + returnedObsData.observedUser.observedUser);
                }
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.TW("TellMeWhenService.CreateTellMeWhen  exception: " + ex.Message + "\n\n" + ex.StackTrace);                                
                _provider.AddUserItem(UserInfoItem.InfoStates.Error, l_tmwCreateCaption, l_tmwCreateError);    
            }

            // show this to the user
            if (bshowConditionAlreadyMet)
            {
                _provider.AddUserItem(UserInfoItem.InfoStates.Error, l_tmwCreateCaption, l_tmwConditionAlreadyMet);                 
            }
            if (Trace.Active) Trace.TWL("CreateTellMeWhen");            
        }
#endregion

#region ITwcTellMeWhenService methods

        /// <summary>
        /// Invoke the CreateTellMeWhenTask on an async thread.
        /// </summary>
        /// <param name="tellMeWhenInfo"></param>
        public override void CreateTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            if (Trace.Active) Trace.TWE("CreateTellMeWhen", string.Empty);

            // Returns at once, since the work is queued and its errors surface only as user info
            // items. A null entry, or a call while the service is stopped and m_taskQueue is null,
            // is dropped with only a trace line.
            if (tellMeWhenInfo == null)
            {
                if (Trace.Active) Trace.TWL("CreateTellMeWhen", "tellMeWhenInfo object is null.");
                return;
            }

            if (m_taskQueue == null)
            {                
                if (Trace.Active) Trace.TWL("CreateTellMeWhen", "m_taskQueue object is null.");
                return;
            }

                m_taskQueue.Invoke(new CreateTellMeWhenDelegate(CreateTellMeWhenTask), new object[] { tellMeWhenInfo });

                if (Trace.Active) Trace.TWL("CreateTellMeWhenTask", tellMeWhenInfo);           
        }

        /// <summary>
        /// Delete the specified tell-me-when
        /// </summary>
        /// <param name="tellMeWhenInfo"></param>
        public override void DeleteTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            ObservationData obsData = null;
            if (Trace.Active) Trace.TWE("DeleteTellMeWhen");
            // Deletes on the server, then removes the contact's subscription and the local entry.
            // The local delete uses the id the server returns; when that is null or empty, the
            // caller's TellMeWhenID is used instead.
            try
            {
                obsData = ConvertTellMeWhenDataToObservationData(tellMeWhenInfo);
                string observationID = _tellMeWhenManagement.DeleteObservation(obsData.observationId);
               
                // Unsubscribe for TMW event of the contact
                UnsubscribeForTmwEvent(obsData.observedUser.observedUser);

                if (!String.IsNullOrEmpty(observationID))
                {

                    DeleteEntry(observationID);
                    if (Trace.Active) Trace.TW("TellMeWhenService.DeleteTellMeWhen  tmw deleted for contact " + obsData.observedUser.observedUser);
                }
                else
                {
                    DeleteEntry(tellMeWhenInfo.TellMeWhenID);    
                    if (Trace.Active) Trace.TW("TellMeWhenService.DeleteTellMeWhen  no observation to delete for contact " + obsData.observedUser.observedUser);
                }
            }
            catch (Exception ex)
            {
                // A server error whose message contains the text checked below is taken to mean
                // the observation is already gone. The subscription and the local entry are then
                // removed and no exception reaches the caller. Any other failure is rethrown as
                // the localized delete error.
                if (Trace.Active) Trace.TW("TellMeWhenService.DeleteTellMeWhen  exception: " + ex.Message + "\n\n" + ex.StackTrace);

                // Maybe the tmw not there anymore delete it from local one also, FBIS-3398
                if (ex.Message.Contains("ObservationId not found in database"))
                {
                    // Unsubscribe for TMW event of the contact
                    UnsubscribeForTmwEvent(obsData.observedUser.observedUser);
                    DeleteEntry(obsData.observationId.observationId);	
                }
                else
                {
                    throw new Exception(l_tmwDeleteError);
                }

                
            }
            if (Trace.Active) Trace.TWL("DeleteTellMeWhen");
        }

        /// <summary>
        /// Get all user's tell-me-when
        /// </summary>
        /// <returns></returns>
        public override TellMeWhenInfo[] GetAllTellMeWhen()
        {
            // Returns the snapshot array from GetTellMeWhenList, which is empty rather than null
            // when nothing is stored.
            return GetTellMeWhenList();
        }
        /// <summary>
        /// Get all valid notification types
        /// </summary>
        /// <returns></returns>
        public override TellMeWhenNotificationType[] GetNotificationTypes()
        {
            // Null until the first start builds the table; after that, an array in Hashtable
            // order.
            if (tmwNotificationTypeTable == null)
            {
                return (null);
            }
            
            TellMeWhenNotificationType[] notificationTypes = new TellMeWhenNotificationType[tmwNotificationTypeTable.Count];
            tmwNotificationTypeTable.Values.CopyTo(notificationTypes, 0);
            return (notificationTypes);
        }
        
        /// <summary>
        /// Retrieve the user's tell-me-when associated to a particular contact if any.
        /// Returns null if not found.
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public override TellMeWhenInfo GetTellMeWhenByContact(Contact contact)
        {
            if (Trace.Active) Trace.TWE("GetTellMeWhenByContact");

            // Looks up by the contact's SymUserId custom field, and a contact without one yields
            // null. The match against stored ContactUserID values ignores case.
            string sSymUserId = contact.CustomFields["SymUserId"];
            if (String.IsNullOrEmpty(sSymUserId))
            {
                if (Trace.Active) Trace.TWL("GetTellMeWhenByContact", "Contact '" + contact.ToString() + "' has no SymUserId");
                return null;
            }

           TellMeWhenInfo tmwInfo = GetTellMeWhenByObservedUser(sSymUserId);
            if (Trace.Active) Trace.TWL("GetTellMeWhenByContact");
            return tmwInfo;
        }

        /// <summary>
        /// Get all trigger types for tell-me-when. Returns null if they are not initialized.
        /// </summary>
        /// <returns></returns>
        public override TriggerType[] GetTriggerTypes()
        {
            if (triggerTypeTable == null)
            {
                return (null);
            }
            TriggerType[] triggerTypes = new TriggerType[triggerTypeTable.Count];
            triggerTypeTable.Values.CopyTo(triggerTypes, 0);
            return (triggerTypes);
        }

        /// <summary>
        /// Get all trigger values of the given trigger type. Returns null if none are available.
        /// </summary>
        /// <returns></returns>
        public override TriggerValue[] GetTriggerValues(TriggerType triggerType)
        {

            // Chooses the table by reference equality with the current trigger type instances. A
            // TriggerType obtained before a restart, or any other instance, matches neither and
            // gives null, as does a missing table.
            TriggerValue[] triggerValues = null;

            // check wether we should return media types or presence states
            if(triggerType == triggerTypeVoiceAvailability)
            {

                 if (triggerValueMediaTable == null)
                {
                    return (null);
                }
                
                 triggerValues = new TriggerValue[triggerValueMediaTable.Count];
                triggerValueMediaTable.Values.CopyTo(triggerValues, 0);
            }

            if(triggerType == triggerTypePresenceAvailability)
            {

				if (triggerValuePresenceTable == null)
                {
                    return (null);
                }
                
            	triggerValues = new TriggerValue[triggerValuePresenceTable.Count];
                triggerValuePresenceTable.Values.CopyTo(triggerValues, 0);

            }
            return triggerValues;
        }
        /// <summary>
        /// Update an exisiting tell-me-when.
        /// </summary>
        /// <param name="tellMeWhenInfo"></param>
        public override void UpdateTellMeWhen(TellMeWhenInfo tellMeWhenInfo)
        {
            if (Trace.Active) Trace.TWE("UpdateTellMeWhen");
            // Runs on the caller's thread, unlike creation. The observation is modified on the
            // server, read again by the returned id, and inserted or updated locally; if that read
            // finds nothing, the store is left unchanged. Any failure is rethrown as the localized
            // update error, which replaces the original exception.
            try
            {
                // update on server
                ObservationData obsData = ConvertTellMeWhenDataToObservationData(tellMeWhenInfo);
                ObservationId obsId = _tellMeWhenManagement.ModifyObservation(obsData);
                obsData.observationId = obsId;
                // update locally
                ObservationData returnedObsData = GetObservationFromServer(obsId);
                if (returnedObsData != null)
                {
                    AddEntry(ConvertObservationDataTOTellMeWhenInfo(returnedObsData));
                }
                if (Trace.Active) Trace.TW("TellMeWhenService.UpdateTellMeWhen  tmw updated for contact " + obsData.observedUser.observedUser);
            }
            catch (Exception ex)                
            {
                if (Trace.Active) Trace.TW("TellMeWhenService.UpdateTellMeWhen  exception: " + ex.Message + "\n\n" + ex.StackTrace);
                throw new Exception(l_tmwUpdateError);
            }
            if (Trace.Active) Trace.TWL("UpdateTellMeWhen");
        }
#endregion
#endregion // tmwEventDelegates
    }
}

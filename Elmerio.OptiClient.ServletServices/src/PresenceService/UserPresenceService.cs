/*
 * Keeps the user informed when someone asks to see their presence. The class subscribes on an
 * event broker to presence prompting events whose observing user is the current user, and it
 * resubscribes whenever the broker reports Connected. Each matching event carries a subscriber ID,
 * which is looked up in the contact directory and raised as a presence prompt request through the
 * base class. The subscription ID and handler delegate are shared between subscribe and
 * unsubscribe, and the Disconnected event triggers the unsubscribe path.
 */
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.PresenceService;
using Siemens.Symphonia.Services.EventBrokerService;
using Siemens.Symphonia.Services.EventBrokerWebService;
using Siemens.Symphonia.Services.PresenceService;
using System;
using System.Collections.Generic;

namespace Elmerio.OptiClient.ServletServices.PresenceService
{
    public class UserPresenceService : Siemens.OptiClient.PresenceService.PresenceService
    {
        /// <summary>
        /// Looked up once per process because it is static readonly, then passed to the base
        /// constructor as the service's display text.
        /// </summary>
        private static readonly string l_sPridaLorUserStatusText =
            Siemens.Runtime.Lng.GetString("UserPresenceService", "Text", "PridaLor User Status beobachten");

        private Elmerio.OptiClient.ServletServices.EventBrokerService.EventBrokerService _eventBrokerService;
        /// <summary>
        /// Encapsulates the common user presence management APIs
        /// </summary>
        private Siemens.Symphonia.Services.PresenceService.IPresenceManagement31 m_managementPresence;
        /// <summary>
        /// Declared with new, this hides the inherited Trace member, so every trace call in this
        /// class goes to this tracer tagged USPRS.
        /// </summary>
        private new Elmerio.OptiClient.ServletServices.Provider.Trace Trace =
            new Elmerio.OptiClient.ServletServices.Provider.Trace("USPRS");

        private ServletServicesProvider _provider = null;
        private EventHandler<EventBrokerEventArgs> _eventhandlerPresence = null;
        private Siemens.OptiClient.DirectoryService.DirectoryService _contactDirectoryService = null;
        /// <summary>
        /// Holds the ID returned by Subscribe. UnsubscribeForEvents hands the same ID back to
        /// UnSubscribe, and it stays empty until a subscription succeeds.
        /// </summary>
        public string subscriptionID = "";
        private Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode m_eDeploymentMode =
           new Siemens.Symphonia.Services.PresenceService.PresenceManagement31.DeploymentMode();

        /// <summary>
        /// Initializes an instance of UserPresenceService
        /// </summary>
        public UserPresenceService(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnector.ServletConnectorService servletConnectorService, EventBrokerService.EventBrokerService eventBrokerService)
            : base(provider, false, new Siemens.OptiClient.SharedServices.PresenceService.Roster(provider), "presence",
            "PridaLorUserPresence", l_sPridaLorUserStatusText)
        {
            // The as cast leaves _provider null when the provider is not a
            // ServletServicesProvider, and UnsubscribeForEvents reads EventBrokerService from this
            // field.
            _provider = provider as ServletServicesProvider;
            _eventBrokerService = eventBrokerService;
            // The management object and the service are both marked connected right away, without
            // waiting for the event broker.
            m_managementPresence = new PresenceManagement31(provider, servletConnectorService);
            m_managementPresence.Connected = true;
            this.IsConnected = true;

            if (eventBrokerService != null)
            {
                // The handlers are attached before IsConnected is checked, so a broker that
                // connects later still triggers SubscribeForEvents through
                // EventBrokerService_Connected.
                eventBrokerService.Connected += EventBrokerService_Connected;
                eventBrokerService.Disconnected += eventBrokerService_Disconnected;
                if (eventBrokerService.IsConnected)
                    SubscribeForEvents();
            }
        }

        /// <summary>
        /// Returns the value held by PresenceHelper, not the m_eDeploymentMode field.
        /// </summary>
        internal PresenceManagement31.DeploymentMode DeploymentMode
        {
            get { return PresenceHelper.DeploymentMode; }
        }

        internal IPresenceManagement31 PresenceManagement
        {
            get { return m_managementPresence; }
        }

        /// <summary>
        /// Subscribes only when the broker is connected and the servlet connector service can be
        /// found, because the filter needs the connector's own user ID.
        /// </summary>
        private void SubscribeForEvents()
        {
            if (Trace.Active) Trace.TWE("SubscribeForEvents");
            var servletConnectorService =
       PluginManager.GetService(typeof(ServletServices.ServletConnector.ServletConnectorService))
           as ServletServices.ServletConnector.ServletConnectorService;

            if (_eventBrokerService != null && _eventBrokerService.IsConnected)
            {

                if ((_eventBrokerService != null) && (servletConnectorService != null))
                {
                    string ownUserId = servletConnectorService.MyOwnUserId;
                    // The filter limits events to those where this user is the observer. For
                    // example, own user ID u1 gives ObservingUser = 'u1'.
                    string m_sPresenceSubscription = $"ObservingUser = '{ownUserId}'";
                    if (_eventhandlerPresence != null)
                        _eventhandlerPresence = null;
                    // A fresh delegate replaces any earlier one, and the new subscription ID
                    // overwrites subscriptionID.
                    _eventhandlerPresence = new EventHandler<EventBrokerEventArgs>(UserPresenceService_PresenceEvent);
                    subscriptionID = _eventBrokerService.Subscribe("V2PresencePromptingEvent", m_sPresenceSubscription, _eventhandlerPresence);
                }
                else
                {
                    if (Trace.Active) Trace.TW("Unable to subscribe for changes on own presence status.");
                }
            }
            else
            {

                if (Trace.Active) Trace.TW("Unable to subscribe for presence events. Professional service is not ready");
            }
            if (Trace.Active) Trace.TWE("SubscribeForEvents");
        }

        /// <summary>
        /// Reverses SubscribeForEvents by passing the saved subscriptionID and the event name to
        /// UnSubscribe. It does nothing unless the broker still reports IsConnected.
        /// </summary>
        private void UnsubscribeForEvents()
        {
            if (_eventBrokerService != null && _eventBrokerService.IsConnected)
            {
                EventBrokerService.EventBrokerService eventBrokerService = _provider.EventBrokerService;
                if (eventBrokerService != null)
                {
                    if (_eventhandlerPresence != null)
                        _eventhandlerPresence = null;
                    _eventhandlerPresence = new EventHandler<EventBrokerEventArgs>(UserPresenceService_PresenceEvent);
                    eventBrokerService.UnSubscribe(subscriptionID, "V2PresencePromptingEvent", _eventhandlerPresence, true);
                }
                else
                {
                    if (Trace.Active) Trace.TW("Unable to subscribe for changes on own presence status.");
                }
            }
            else
            {

                if (Trace.Active) Trace.TW("Unable to subscribe for presence events. Professional service is not ready");
            }
        }

        /// <summary>
        /// Forwards only V2PresencePromptingEvent payloads that have a non-empty subscriber, and
        /// other payloads are ignored. Any exception is written to the trace and is not rethrown to
        /// the broker.
        /// </summary>
        private void UserPresenceService_PresenceEvent(object sender, EventBrokerEventArgs e)
        {
            if (Trace.Active) Trace.TW("Received a Presence event, check the type of event and forward it.");
            if (e != null)
            {
                try
                {
                    Siemens.Symphonia.Services.EventBrokerWebService.EventDTO eventDTO = e.EventDto as Siemens.Symphonia.Services.EventBrokerWebService.EventDTO;
                    string userId = null;
                    var presencePromptingEvent = e.EventDto as V2PresencePromptingEvent;
                    if (presencePromptingEvent != null)
                    {
                        userId = presencePromptingEvent.subscriber;
                        if (!string.IsNullOrEmpty(userId))
                        {
                            UserPresenceService_PresencePrompting(presencePromptingEvent);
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
        /// The prompt is raised only when the directory service exists and SearchByUserId returns a
        /// non-null list. The first entry of that list becomes the contact in the event args,
        /// paired with the subscriber ID.
        /// </summary>
        private void UserPresenceService_PresencePrompting(V2PresencePromptingEvent e)
        {
            if (Trace.Active) Trace.TW("Received a PresencePrompting event. Map the info and inform all registered clients.");
            if (e != null)
            {
                IList<Siemens.OptiClient.Base.Contacts.Contact> contact = null;
                if (ContactDirectoryService != null)
                {
                    contact = ContactDirectoryService.SearchByUserId(e.subscriber, 1, true);
                    if (contact == null)
                    {
                        if (Trace.Active) Trace.TW("PresencePrompting - contact not found!");
                    }
                }
                try
                {
                    string sUserID = null;
                    if (e != null)
                    {
                        sUserID = e.subscriber;
                    }
                    if ((sUserID != null) && (contact != null))
                    {
                        PresencePromptingEventArgs presencePromptingEventArgs = new PresencePromptingEventArgs(sUserID, contact[0]);
                        OnPresencePromptRequest(presencePromptingEventArgs);
                    }
                }
                catch (Exception ex)
                {
                    // Failures here are passed to Failure.DoDevelopmentRequest rather than only
                    // traced, unlike the catch in UserPresenceService_PresenceEvent.
                    Failure.DoDevelopmentRequest(ex);
                }
            }
        }

        /// <summary>
        /// Fetched lazily from the plugin manager and then cached. If the lookup returns null the
        /// field stays null, so the next access tries again.
        /// </summary>
        internal Siemens.OptiClient.DirectoryService.DirectoryService ContactDirectoryService
        {
            get
            {
                if (_contactDirectoryService == null)
                {
                    _contactDirectoryService = PluginManager.GetService(typeof(Siemens.OptiClient.DirectoryService.DirectoryService)) as Siemens.OptiClient.DirectoryService.DirectoryService;
                }
                return _contactDirectoryService;
            }
        }

        /// <summary>
        /// Each broker connection re-runs SubscribeForEvents, which builds a new handler and stores
        /// a new subscriptionID.
        /// </summary>
        private void EventBrokerService_Connected(object sender, EventArgs e)
        {
            SubscribeForEvents();
        }

        /// <summary>
        /// Runs the unsubscribe path whenever the broker raises Disconnected.
        /// </summary>
        private void eventBrokerService_Disconnected(object sender, EventArgs e)
        {
            UnsubscribeForEvents();
        }
    }
}

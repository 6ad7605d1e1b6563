/*
 * Wraps an EventBrokerManagement built on the servlet connector and passes subscribe, unsubscribe
 * and key-removal calls to it unchanged. The base Service starts with the connector's connection
 * state at construction time. After that, handlers on the connector's Connected and Disconnected
 * events keep IsConnected in step.
 */
using System;
using Siemens.Symphonia.Services.EventBrokerService;
using Elmerio.OptiClient.ServletServices.ServletConnector;

namespace Elmerio.OptiClient.ServletServices.EventBrokerService
{
    /// <summary>
    /// The provider's event broker: the services subscribe the server's event classes through it, and
    /// it is connected while the servlet connector is.
    /// </summary>
    public class EventBrokerService : Siemens.OptiClient.Plugins.Services.Service
    {
        private readonly EventBrokerManagement m_managementEventBroker;

        internal EventBrokerService(ServletServicesProvider provider, ServletConnectorService servletConnectorService)
            : base(provider, "EventBrokerService", "EventBrokerService", servletConnectorService.IsConnected)
        {
            m_managementEventBroker = new EventBrokerManagement(servletConnectorService);
            // These lambdas are not detached anywhere in this class, so the connector keeps a
            // reference to this service for as long as the connector lives.
            servletConnectorService.Connected += (sender, e) => IsConnected = true;
            servletConnectorService.Disconnected += (sender, e) => IsConnected = false;
        }

        internal EventBrokerManagement EventBrokerManagement
        {
            get { return m_managementEventBroker; }
        }

        /// <summary>
        /// The returned string is whatever EventBrokerManagement.Subscribe returns. This class
        /// stores no subscription ids of its own.
        /// </summary>
        internal string Subscribe(string sEventClass, string sFilter, EventHandler<EventBrokerEventArgs> clientEvent)
        {
            return m_managementEventBroker.Subscribe(sEventClass, sFilter, clientEvent);
        }

        /// <summary>
        /// bLastSubscription is passed through as the caller gives it. This class keeps no count of
        /// subscriptions from which it could work that flag out.
        /// </summary>
        internal void UnSubscribe(string sSubscriptionId, string sEventClass, EventHandler<EventBrokerEventArgs> clientEvent, bool bLastSubscription)
        {
            m_managementEventBroker.UnSubscribe(sSubscriptionId, sEventClass, clientEvent, bLastSubscription);
        }

        internal void RemoveRegisteredSubscriptionsKey(string sCombinedKey)
        {
            m_managementEventBroker.RemoveRegisteredSubscriptionsKey(sCombinedKey);
        }
    }
}

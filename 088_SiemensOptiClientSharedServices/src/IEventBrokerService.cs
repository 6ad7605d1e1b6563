using System;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.EventBrokerService;

namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// A provider's event broker: the services subscribe the server's event classes through it.
    /// </summary>
    public interface IEventBrokerService
    {
        bool IsConnected { get; }

        string Subscribe(string sEventClass, string sFilter, EventHandler<EventBrokerEventArgs> clientEvent);

        SubscribeResultArgs SubscribeEx(string sEventClass, string sFilter, EventHandler<EventBrokerEventArgs> clientEvent);

        void UnSubscribe(string sSubscriptionId, string sEventClass, EventHandler<EventBrokerEventArgs> clientEvent, bool bLastSubscription);

        void ModifySubscription(string sSubscriptionId, string sFilter);

        void RemoveRegisteredSubscriptionsKey(string sCombinedKey);
    }
}

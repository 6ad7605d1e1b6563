using System;

namespace Siemens.Symphonia.Services.EventBrokerService
{
    /// <summary>
    /// An event broker: the services subscribe the server's event classes through it and get the
    /// events as EventBrokerEventArgs.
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

using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// A Delegate whose events can be subscribed per event type.
    /// </summary>
    public interface Eventing
    {
        /// <summary>
        /// Subscribe an EventHandler for a certain Event type.
        /// </summary>
        /// <param name="eventType">the event type to subscribe for</param>
        /// <param name="callback">the event handler to register</param>
        /// <returns>the instance of the subscription created</returns>
        Subscription subscribe(Type eventType, EventHandler callback);

        /// <summary>
        /// Unsubscribe an EventHandler for a certain Event type.
        /// </summary>
        /// <param name="subscription">the subscription to remove</param>
        void unsubscribe(Subscription subscription);
    }
}

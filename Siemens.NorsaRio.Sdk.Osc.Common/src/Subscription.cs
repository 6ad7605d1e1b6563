/*
 * Pairs an event type with its handler. AbstractDelegate files subscriptions under getEventType
 * and removes them with List.Remove, which compares by reference here, so unsubscribing needs the
 * exact instance returned by subscribe.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    public class Subscription
    {
        private EventHandler handler;
        private Type eventType;

        public Subscription(Type eventType, EventHandler handler)
        {
            this.eventType = eventType;
            this.handler = handler;
        }

        public EventHandler getEventHandler()
        {
            return handler;
        }

        public Type getEventType()
        {
            return eventType;
        }
    }
}

using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using System;
using System.Collections.Generic;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// This is an abstract known Delegate class that can be used, so that a concrete Delegate class can be
    /// implemented simply by extending this class. It is the basis for a concrete Delegate that is
    /// instantiated from the SDK configuration file.
    /// </summary>
    public abstract class AbstractDelegate : Delegate, Eventing, EventDispatcher
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Keys are exact runtime types. An event reaches the handlers registered for its own type
        /// and those registered for the event group type, but not those of any other base type.
        /// </summary>
        private Dictionary<Type, List<Subscription>> eventTypeHandlerMap = null;
        private object subscriptionLock = new object();
        protected EventProcessor eventProcessor;

        /// <summary>
        /// This constructor registers a concrete event processor.
        /// </summary>
        public AbstractDelegate()
        {
            this.eventTypeHandlerMap = new Dictionary<Type, List<Subscription>>();
            
            // This abstract call runs from the base constructor, before the derived constructor
            // body, so an override must not rely on fields set there.
            Type eventGroupType = getEventGroupType();
            
            if (eventGroupType != null)
            {
                EventProcessorFactory.registerProcessor(eventGroupType);
            }
        }

        /// <summary>
        /// This method returns the default value for the request timeout
        /// </summary>
        public static int getDefaultRequestTimeoutValue()
        {
            // Fixed default for every delegate. It is not read from the IPC replyTimeout in the
            // configuration.
            return 10000;
        }

        /// <summary>
        /// This method returns the concrete EventGroup type in oder to get the correct Subscription.
        /// </summary>
        protected abstract Type getEventGroupType();

        /// <summary>
        /// Wraps a RemoteControlObjects.Request with a RequestHandle instance and sends it over the
        /// configured interface to a registered UC Application.
        /// </summary>
        /// <param name="request">the request to send</param>
        /// <param name="reqParams">the parameters of the request</param>
        /// <returns>the RequestHandle, which can be used to access all data for a given request</returns>
        public RequestHandle sendRequest(Request request, RequestParams reqParams)
        {
            return InterProcessCommunicationFactory.getInstance().sendRequest(request, null, reqParams);
        }

        /// <summary>
        /// Wraps a RemoteControlObjects.Request with a RequestHandle instance and sends it over the
        /// configured interface to a registered UC Application.
        /// </summary>
        /// <param name="request">the request to send</param>
        /// <param name="listener">the callback to use for a forthcoming reply</param>
        /// <param name="reqParams">the parameters of the request</param>
        /// <returns>the RequestHandle, which can be used to access all data for a given request</returns>
        public RequestHandle sendRequest(Request request, CallbackListener listener, RequestParams reqParams)
        {
            return InterProcessCommunicationFactory.getInstance().sendRequest(request, listener, reqParams);
        }

        /// <summary>
        /// Subscribe an EventHandler for a certain Event type.
        /// </summary>
        /// <param name="eventType">the event type to subscribe for</param>
        /// <param name="callback">the event handler to register</param>
        /// <returns>the a instance of the subscription created</returns>
        public Subscription subscribe(Type eventType, EventHandler callback)
        {
            List<Subscription> handlerList = null;
            Subscription subscription = null;

            // The processor is looked up on the first subscribe rather than in the constructor.
            // This delegate is added as its dispatcher only once, because the field stays set
            // afterwards.
            if (eventProcessor == null)
            {
                eventProcessor = EventProcessorFactory.getProcessor(getEventGroupType());

                if (eventProcessor != null)
                {
                    eventProcessor.addEventDispatcher(this);
                }
                else
                {
                    // This throws even when callback is null, so a delegate without a matching
                    // processor cannot subscribe at all.
                    throw new System.Exception("No responsible EventProcessor found!");
                }
            }

            //Subscribing is only possible if an listener is registered!
            if (callback != null)
            {
                // A null callback registers nothing and returns null. Each call creates a new
                // Subscription, so subscribing the same handler twice makes it run twice per
                // event.
                subscription = new Subscription(eventType, callback);

                lock (subscriptionLock)
                {
                    if (!eventTypeHandlerMap.ContainsKey(eventType))
                    {
                        handlerList = new List<Subscription>();
                        handlerList.Add(subscription);
                        eventTypeHandlerMap.Add(eventType, handlerList);
                    }
                    //Event Type is already registered
                    else if (eventTypeHandlerMap.ContainsKey(eventType))
                    {
                        handlerList = eventTypeHandlerMap[eventType];
                        if (handlerList != null)
                        {
                            handlerList.Add(subscription);
                        }
                    }
                }
            }

            return subscription;
        }

        /// <summary>
        /// Unsubscribe an EventHandler for a certain Event type.
        /// </summary>
        /// <param name="subscription">the subscription to remove</param>
        public void unsubscribe(Subscription subscription)
        {
            List<Subscription> handlerList = null;

            if (subscription != null)
            {
                // Removal relies on reference equality, so only the exact Subscription instance
                // returned by subscribe is removed. An unknown event type is ignored.
                if (eventTypeHandlerMap.ContainsKey(subscription.getEventType()))
                {
                    handlerList = eventTypeHandlerMap[subscription.getEventType()];
                }

                lock (subscriptionLock)
                {
                    if (handlerList != null)
                    {
                        handlerList.Remove(subscription);
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches an event to the responsible EventHandler that has been registered for this event.
        /// </summary>
        /// <param name="eventToDispatch">the event to dispatch</param>
        public void dispatchEvent(Event eventToDispatch)
        {
            List<Subscription> handlerList = null;

            if (eventToDispatch != null)
            {
                // First pass: handlers registered for the event's exact runtime type.
                if (eventTypeHandlerMap.ContainsKey(eventToDispatch.GetType()))
                {
                    lock (subscriptionLock)
                    {
                        handlerList = eventTypeHandlerMap[eventToDispatch.GetType()];
                        if (handlerList != null)
                            handlerList = new List<Subscription>(handlerList);
                    }
                    if (handlerList != null)
                    {
                        // Handlers run synchronously on the caller's thread, in subscription
                        // order. An exception from one handler stops the remaining handlers.
                        foreach (Subscription subscription in handlerList)
                        {
                            subscription.getEventHandler().handleEvent(eventToDispatch);
                        }
                    }
                    else
                        log.error("No event handler found for the following event: " + eventToDispatch.GetType().ToString());
                }
                
                // Second pass: handlers registered for the whole event group receive every event.
                // If the event's own type is the group type, those handlers run in both passes.
                Type eventGroupType = getEventGroupType();
                if (eventGroupType != null && eventTypeHandlerMap.ContainsKey(eventGroupType))
                {
                    lock (subscriptionLock)
                    {
                        handlerList = eventTypeHandlerMap[eventGroupType];
                        if (handlerList != null)
                            handlerList = new List<Subscription>(handlerList);
                    }
                    if (handlerList != null)
                    {
                        foreach (Subscription subscription in handlerList)
                        {
                            subscription.getEventHandler().handleEvent(eventToDispatch);
                        }
                    }
                    else
                        log.error("No event handler found for the following event: " + eventToDispatch.GetType().ToString());
                }
            }
        }
    }
}

/*
 * Static registry mapping event group types to EventProcessor instances and routing incoming
 * events to them. The first registerProcessor call runs init, which fetches the shared
 * EventHandler, creating the pipe connection, and subscribes one IncomingEventListener; from then
 * on each Event is matched by getProcessor(object) and handled by the first matching processor.
 * Registration knows a fixed set of group types and keeps the first processor per type.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;
using System.Collections.Generic;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    public static class EventProcessorFactory
    {
        /// <summary>
        /// Keyed by the exact group type passed to registerProcessor; at most one processor per
        /// key.
        /// </summary>
        private static Dictionary<Type, EventProcessor> processors
            = new Dictionary<Type, EventProcessor>();
        /// <summary>
        /// Single listener that init subscribes to the event handler; it forwards each event to the
        /// matching processor.
        /// </summary>
        private static EventListener incomingEventListener = null;
        private static EventHandler eventHandler = null;
        private static object registerLock = new object();

        /// <summary>
        /// Runs under registerLock; the null checks make later calls do nothing, so the listener is
        /// added once. If getInstance throws, eventHandler stays null and the next registration
        /// retries.
        /// </summary>
        private static void init()
        {
            if (incomingEventListener == null)
            {
                incomingEventListener = new IncomingEventListener();
            }
            if (eventHandler == null)
            {
                eventHandler = EventHandlerFactory.getInstance();
                eventHandler.addEventListener(incomingEventListener);
            }        
        }

        public static EventProcessor getProcessor(System.Type eventGroupType)
        {
            EventProcessor eventProcessor = null;
            // Exact key lookup: an unregistered type or a subclass of a registered one yields
            // null.
            if(processors.ContainsKey(eventGroupType))
            {
                eventProcessor = processors[eventGroupType];
            }
            return eventProcessor;
        }
        /// <summary>
        /// Matches by runtime type rather than by key, so an event derived from a registered group
        /// type reaches that group's processor; null when nothing matches.
        /// </summary>
        public static EventProcessor getProcessor(object evt)
        {
            EventProcessor eventProcessor = null;

            Dictionary<Type, EventProcessor>.Enumerator enumerator = 
                processors.GetEnumerator();

            // Stops at the first key the event is an instance of, in dictionary enumeration order.
            while (enumerator.MoveNext())
            {
                KeyValuePair<System.Type, EventProcessor> entry = enumerator.Current;
                if (entry.Key.IsInstanceOfType(evt))
                {
                    eventProcessor = entry.Value;
                    break;
                }
            }
            return eventProcessor;
        }
        public static void registerProcessor(Type eventGroupType)
        {
            lock (registerLock)
            {
                EventProcessor eventProcessor = null;

                // Runs before any check, so any first call, even with an unknown type, sets up
                // event delivery and can throw if the connection cannot be created.
                init();
                // Registering a known type again keeps the existing processor; a null type makes
                // ContainsKey throw ArgumentNullException.
                if (!processors.ContainsKey(eventGroupType))
                {
                    // Exact type comparison: typeof(RulesEvent) yields a RulesEventProcessor, but
                    // a subtype of RulesEvent falls through to the unknown-group log.
                    if (eventGroupType == typeof(PresenceEvent))
                    {
                        eventProcessor = new PresenceEventProcessor();
                    }
                    else if (eventGroupType == typeof(TargetEvent))
                    {
                        eventProcessor = new TargetEventProcessor();
                    }
                    else if (eventGroupType == typeof(JournalEvent))
                    {
                        eventProcessor = new JournalEventProcessor();
                    }
                    else if (eventGroupType == typeof(ContactListEvent))
                    {
                        eventProcessor = new ContactEventProcessor();
                    }
                    else if (eventGroupType == typeof(EndpointEvent))
                    {
                        eventProcessor = new EndpointEventProcessor();
                    }
                    else if (eventGroupType == typeof(LifecycleEvent))
                    {
                        eventProcessor = new LifecycleEventProcessor();
                    }
                    else if (eventGroupType == typeof(CallControlEvent))
                    {
                        eventProcessor = new CallControlEventProcessor();
                    }
                    else if (eventGroupType == typeof(RulesEvent))
                    {
                        eventProcessor = new RulesEventProcessor();
                    }
					else if (eventGroupType == typeof(ConferenceEvent))
                    {
                        eventProcessor = new ConferenceEventProcessor();
                    }
                    else if (eventGroupType == typeof(ConfigurationEvent))
                    {
                        eventProcessor = new ConfigurationEventProcessor();
                    }
                    else if (eventGroupType == typeof(LicenseEvent))
                    {
                        eventProcessor = new LicenseEventProcessor();
                    }
                    else if (eventGroupType == typeof(TmwEvent))
                    {
                        eventProcessor = new TellMeWhenEventProcessor();
                    }
                    else if (eventGroupType == typeof(BComEvent))
                    {
                        eventProcessor = new BComEventProcessor();
                    }
                    else if (eventGroupType == typeof(EscapeEvent))
                    {
                        eventProcessor = new EscapeEventProcessor();
                    }

                    else
                    {
                        // Unknown types are only logged; nothing is added and no exception is
                        // thrown.
                        LogDispatcher.Instance.error("Unknown event group: " + eventGroupType.ToString());
                    }

                    if (eventProcessor != null)
                    {
                        processors.Add(eventGroupType, eventProcessor);
                    }
                }
            }
        }

        /**
         * removes the event processor for the given event group
         * example: EventProcessorFactory.unregisterProcessor(typeof(RulesEvent));
         */
        public static void unregisterProcessor(Type eventGroupType)
        {
            // Null is ignored and an absent type changes nothing; a later registerProcessor builds
            // a fresh processor.
            if (eventGroupType != null)
            {
                processors.Remove(eventGroupType);
            }
        }
    }
}

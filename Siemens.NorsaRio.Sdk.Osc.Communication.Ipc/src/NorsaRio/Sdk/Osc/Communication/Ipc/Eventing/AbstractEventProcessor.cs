/*
 * Fans each incoming Event out to every registered EventDispatcher; subclasses inherit this
 * behaviour unchanged.
 */
using System;
using System.Collections.Generic;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    abstract class AbstractEventProcessor : EventProcessor
    {
        private List<EventDispatcher> dispatchers = new List<EventDispatcher>();
        private Object dispatchersLock = new Object();
        protected AbstractEventProcessor() { }

        public void addEventDispatcher(EventDispatcher dispatcher)
        {
            lock (dispatchersLock)
            {
                if (dispatcher != null)
                {
                    // Null is ignored, but duplicates are not checked, so a dispatcher added twice
                    // receives each event twice.
                    dispatchers.Add(dispatcher);
                }
            }
        }

        public void processEvent(Event evt)
        {
            List<EventDispatcher> localDispatchers = null;
            lock (dispatchersLock)
            {
                // Dispatch iterates a snapshot taken under the lock, so dispatchers can be added
                // during delivery and dispatchEvent runs without holding the lock.
                localDispatchers = new List<EventDispatcher>(dispatchers);
            }
            foreach (EventDispatcher local in localDispatchers)
            {
                local.dispatchEvent(evt);
            }
        }
    }
}

/*
 * Bridges the Connection to Event subscribers: setConnection subscribes this object as a
 * MessageListener, and each received IpcMsg whose Item is an Event goes to every registered
 * EventListener in registration order. Messages carrying any other Item are ignored.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;
using System.Collections.Generic;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    internal class EventHandlerImpl : EventHandler, MessageListener
    {
        // {{ member variables -------------------------
        private List<EventListener> eventListeners = new List<EventListener>();
        Connection connection;
        // }} member variables -------------------------

        public void setConnection(Connection connection)
        {
            // A null connection is stored but subscribes nothing, leaving the handler without
            // incoming messages.
            this.connection = connection;
            if (connection != null)
            {
                connection.addMessageListener(this);
            }
        }

        // {{ --- EventHandler implementation -------------
        public void addEventListener(EventListener listener)
        {
            // Null and duplicate listeners are ignored.
            if (listener != null && !eventListeners.Contains(listener))
            {
                eventListeners.Add(listener);
            }
        }

        public void removeEventListener(EventListener listener)
        {
            eventListeners.Remove(listener);
        }

        public void notifyEventListeners(Event evt)
        {
            // Listener exceptions are not caught here; they reach PipeConnectionImpl, which logs
            // them, and the remaining event listeners miss that message.
            for (int i = 0; i < eventListeners.Count; ++i)
            {
                EventListener eventListener = eventListeners[i];
                if (eventListener != null)
                {
                    eventListener.onEventReceived(evt);
                }
            }
        }

        // }} --- EventHandler implementation -------------

        // {{ -- MessageListener implementation -----------

        public void onMessageReceived(IpcMsg ipcMsg)
        {
            // The as-cast yields null for non-Event items, so those messages are dropped without
            // notice.
            Event evt = ipcMsg.Item as Event;
            if (evt != null)
            {
                notifyEventListeners(evt);
            }
        }

        // }} -- MessageListener implementation -----------
    }
}

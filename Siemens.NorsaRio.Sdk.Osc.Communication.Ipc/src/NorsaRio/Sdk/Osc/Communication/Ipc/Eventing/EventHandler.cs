/*
 * Declares the internal event fan-out contract and a factory for its one shared instance.
 * getInstance builds EventHandlerImpl on first use and, still under the lock, attaches it to the
 * Connection from ConnectionHandlerFactory, so the first call also opens the pipe connection and
 * can throw SDKRuntimeException.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{

    internal interface EventHandler
    {
        void setConnection(Connection connection);
        void addEventListener(EventListener listener);
        void removeEventListener(EventListener listener);
        void notifyEventListeners(Event evt);
    }

    internal class EventHandlerFactory
    {
        private static EventHandler instance = null;
        private static object connHandlerLock = new Object();

        internal static EventHandler getInstance()
        {
            lock (connHandlerLock)
            {
                if (instance == null)
                {
                    instance = new EventHandlerImpl();
                    ConnectionHandler handler = ConnectionHandlerFactory.getInstance();
                    instance.setConnection(handler.getConnection());
                }
            }
            return instance;
        }

        private EventHandlerFactory()
        {}
    }
}

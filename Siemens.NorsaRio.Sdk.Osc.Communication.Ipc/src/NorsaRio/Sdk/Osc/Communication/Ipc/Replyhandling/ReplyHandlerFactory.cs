/*
 * Lazily creates the single process-wide ReplyHandler and connects it to the connection from
 * ConnectionHandlerFactory, so replies arriving there reach its listeners.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling
{
    public class ReplyHandlerFactory
    {
        private static ReplyHandler instance = null;
        private static Object instanceLock = new Object();
        public static ReplyHandler getInstance()
        {
            lock (instanceLock)
            {

                if (instance == null)
                {
                    instance = new ReplyHandlerImpl();
                    ConnectionHandler connHandler = ConnectionHandlerFactory.getInstance();
                    // This runs inside the lock, so a concurrent caller never receives the handler
                    // before it is wired to the connection.
                    instance.setConnection(connHandler.getConnection());
                }
            }
            return instance;
        }    
        
        private ReplyHandlerFactory() { }
    }
}

/*
 * Lazily creates the single process-wide RequestHandler and gives it the connection from
 * ConnectionHandlerFactory, all under one lock.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Requesthandling
{
	public class RequestHandlerFactory
	{
		private static RequestHandler instance = null;
		private static Object instanceLock = new Object();
		public static RequestHandler getInstance() {
            lock (instanceLock)
            {

                if (instance == null)
                {
                    instance = new RequestHandlerImpl();
                    ConnectionHandler connHandler = ConnectionHandlerFactory.getInstance();
                    // Wiring happens inside the lock, so no caller receives the handler before its
                    // connection is set.
                    instance.setConnection(connHandler.getConnection());
                }
            }
            return instance;
        }
		
		private RequestHandlerFactory() {}//Private constructor to prevent instantiation
	}
}

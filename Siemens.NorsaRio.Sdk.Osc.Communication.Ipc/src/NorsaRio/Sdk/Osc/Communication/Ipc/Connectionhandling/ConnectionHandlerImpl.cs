/*
 * Caches a single Connection and creates it on first request, under connectionLock, so concurrent
 * callers receive the same object.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public class ConnectionHandlerImpl : ConnectionHandler
    {
        // {{ member variables -------------------------
        private Connection connection;
        private object connectionLock = new object();

        // }} member variables -------------------------


        #region implementation of ConnectionHandler

        public Connection getConnection()
        {
            lock (connectionLock)
            {
                // Constructing PipeConnectionImpl opens the pipes; if that throws
                // SDKRuntimeException the field stays null and the next call retries.
                if (connection == null)
                {
                   connection = new PipeConnectionImpl();
                }
            }

            return connection;
        }
        #endregion
    }
}

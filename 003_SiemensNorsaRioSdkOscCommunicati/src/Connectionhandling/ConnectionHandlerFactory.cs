/*
 * Lazily creates one process-wide ConnectionHandlerImpl and returns it as a ConnectionHandler. The
 * null check and creation run under a static lock, so concurrent first callers all get the same
 * instance.
 */
using System.Diagnostics.CodeAnalysis;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public class ConnectionHandlerFactory
    {
        private static ConnectionHandler instance = null;
        private static object instanceLock = new object();

        public static ConnectionHandler getInstance()
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new ConnectionHandlerImpl();
                }
            }
            return instance;
        }

        private ConnectionHandlerFactory()
        {
        }
    }
}

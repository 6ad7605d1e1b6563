/*
 * Lazily builds one ConnectionHandlerImpl and returns it to every getInstance caller, so all
 * callers share one handler and therefore one Connection. Checking and creating under instanceLock
 * stops concurrent first calls from building two.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Util;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public class ConnectionHandlerFactory
    {
        // {{ member variables -------------------------
        private static ConnectionHandler instance = null;

        private static object instanceLock = new object();

        // }} member variables -------------------------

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

        /// <summary>
        /// Private constructor: the class is used only through the static getInstance.
        /// </summary>
        private ConnectionHandlerFactory()
        {}
    }
}

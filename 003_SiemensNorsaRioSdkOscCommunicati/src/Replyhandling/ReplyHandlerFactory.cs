using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Replyhandling
{
    /// <summary>
    /// Represents the factory class for the ReplyHandler.
    /// </summary>
    public class ReplyHandlerFactory
    {
        private static ReplyHandler instance = null;
        private static object instanceLock = new object();

        /// <summary>
        /// <para>
        /// Method used to get the instance of the ReplyHandler.
        /// </para>
        /// </summary>
        /// <returns>
        /// <para>
        /// Returns a ReplyHandler object.
        /// </para>
        /// </returns>
        public static ReplyHandler getInstance()
        {
            // The lock makes sure only one reply handler is created and given its connection.
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new ReplyHandlerImpl();
                    // The reply handler takes its connection from the shared connection handler,
                    // so requests and replies use the same connection object.
                    ConnectionHandler connHandler = ConnectionHandlerFactory.getInstance();
                    // The connection is set inside the lock before the instance can be returned.
                    instance.setConnection(connHandler.getConnection());
                }
            }
            return instance;
        }

        private ReplyHandlerFactory()
        {
        }
    }
}

/*
 * Owns one connection taken from the handler factory: Start connects it, copies its current state
 * into the listener and registers the listener for state and message callbacks; Stop disconnects
 * it, marks the state DISCONNECTED and unregisters. If the factory or the connection is null,
 * Start does nothing and Stop is a no-op.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;

namespace PridaLor.Connector.RCA.Lifecycle
{
	/// <summary>
	/// This class wraps the lifecycle handling for RCA
	/// </summary>
	internal class RCALifecycle
	{
		private ConnectionListener connectionListener = new ConnectionListener();

		private ConnectionHandler connectionHandler;
		private Connection connection;

		public RCALifecycle()
		{
		}

		public void Start()
		{
			connectionHandler = ConnectionHandlerFactory.getInstance();
			if (connectionHandler != null)
			{
				connection = connectionHandler.getConnection();
				if (connection != null)
				{
					connection.connect();

					// The state is set before registering, so ConnectionStatus is correct even if
					// no change event ever arrives.
					connectionListener.ConnectionState = connection.getConnectionState();
					connection.addConnectionStateListener(connectionListener);
					connection.addMessageListener(connectionListener);
				}
			}
		}

		public void Stop()
		{
			if (connection != null)
			{
				connection.disconnect();
				connectionListener.ConnectionState = ConnectionState.DISCONNECTED;
				connection.removeConnectionStateListener(connectionListener);
				connection.removeMessageListener(connectionListener);
			}
		}

		public ConnectionState ConnectionStatus
		{
			get { return connectionListener.ConnectionState; }
		}
	}
}

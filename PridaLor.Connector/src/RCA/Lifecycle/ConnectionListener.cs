/*
 * Receives connection-state changes and IPC messages from the connection it is registered on. It
 * keeps the latest state and routes each message's payload by its runtime type. The payload is
 * cast to dynamic so that the runtime picks the matching static dispatch_event_dynamically
 * overload. The handled events update the limited-mode flag, the forced-reconnect flag and the
 * component statuses on the RCAClient singleton.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;

namespace PridaLor.Connector.RCA.Lifecycle
{
	internal class ConnectionListener : ConnectionStateListener, MessageListener
	{
		private static LogDispatcher log = LogDispatcher.Instance;

		public ConnectionState ConnectionState { get; set; }

		public void onConnectionStateChanged(ConnectionState state)
		{
			ConnectionState = state;
		}

		public void onMessageReceived(IpcMsg ipcMsg)
		{
			log.verbose("Received connection message {0}", ipcMsg);

			if (ipcMsg != null && ipcMsg.Item != null)
			{
				log.verbose("Connection message item {0}", ipcMsg.Item.GetType().FullName);

				// Because the payload is dynamic, overload resolution happens at run time on its
				// actual type; a type with no overload makes the binder throw, which lands in the
				// catch below.
				dynamic rcoEvent = ipcMsg.Item;

				// decide what to do
				try
				{
					dispatch_event_dynamically(rcoEvent);
				}
				catch
				{
					if (ipcMsg.Item is LifecycleEvent)
						log.warning("Received an unknown type of event: cannot dispatch {0}.", ipcMsg.Item.GetType().FullName);
					else
						log.verbose("Received an unknown type of event: cannot dispatch {0}.", ipcMsg.Item.GetType().FullName);
				}
			}
		}


		public static void dispatch_event_dynamically(OnLimitedModeStateChangedEvent @event)
		{
			RCAClient.Instance.LimitedMode = @event.limitedmode;
		}

		public static void dispatch_event_dynamically(OnComponentInfoChangedEvent @event)
		{
			if (@event.infos != null)
			{
				foreach (ComponentInfo info in @event.infos)
				{
					if (info != null)
					{
						log.verbose("ComponentInfo: {0} # {1} # {2} # {3}", info.id, info.additionalInfo, info.status, info.statusText);

						// additionalInfo is matched by substring in this order and only the first
						// match applies; a WebClientAdapter entry reporting STARTED also requests
						// a new server connection before its status is stored.
						if (info.additionalInfo != null)
						{
							if (info.additionalInfo.Contains("WebClientAdapter"))
							{
								if (info.status == ComponentStatus.STARTED)
								{
									RCAClient.Instance.ForceNewServerConnection = true;
								}

								RCAClient.Instance.OdcWebClientStatus = info.status;
							}
							else if (info.additionalInfo.Contains("RemoteControlAdapter"))
							{
								RCAClient.Instance.OdcRcaStatus = info.status;
							}
							else if (info.additionalInfo.Contains("SipServiceProvider"))
							{
								RCAClient.Instance.OdcSipServiceProviderStatus = info.status;
							}
							else if (info.additionalInfo.Contains("ServletServicesProvider"))
							{
								RCAClient.Instance.OdcServletProviderStatus = info.status;
							}
							else if (info.additionalInfo.Contains("CommunicationProvider"))
							{
								RCAClient.Instance.OdcCommunicationProviderStatus = info.status;
							}
							else if (info.additionalInfo.Contains("PluginIntegration"))
							{
								RCAClient.Instance.OdcPluginConfigProviderStatus = info.status;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// These empty overloads give the event types a binding, so such events are consumed
		/// silently instead of reaching the unknown-event log.
		/// </summary>
		public static void dispatch_event_dynamically(OnAuthenticationAddressChangedEvent @event)
		{
		}

		public static void dispatch_event_dynamically(OnClientsConnectedChangedEvent @event)
		{
		}

		public static void dispatch_event_dynamically(OnIndicatorChangedEvent @event)
		{
		}

		public static void dispatch_event_dynamically(ODCStartupCompletedEvent @event)
		{
		}
	}
}

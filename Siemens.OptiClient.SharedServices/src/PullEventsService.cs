/*
 * Keeps a long-poll loop of asynchronous pull requests open against an event broker management
 * service and hands each received event to the handlers registered for it. The broker service's
 * Connected event runs Start on a helper thread, and Start calls InitializePullEvents. That method
 * builds a management object, retries with a randomized backoff while the provider wants to stay
 * connected, and then starts a background DoQueue thread. PullEvents then issues one request at a
 * time and starts a one-shot watchdog timer. The completion handler either recovers from the error
 * or queues (handler, content) pairs and pulls again. The DoQueue thread drains the queue until
 * IsConnected turns false and the queue's SyncRoot is pulsed.
 */
namespace Siemens.OptiClient.SharedServices
{
	using System;
	using System.Collections;
	using System.Diagnostics.CodeAnalysis;
	using System.Threading;
	using System.Net;
	using System.Net.NetworkInformation;
	using System.Web.Services.Protocols;
	using System.Timers;

	using Siemens.Diagnostics;
	using Siemens.OptiClient.Common.ComponentInfo;
	using Siemens.OptiClient.Plugins.Services;
	using Siemens.Symphonia.Services.EventBrokerService;
	using Siemens.Runtime.Threading;
		
	using Siemens.Symphonia.Services.EventBrokerWebService;
	using Siemens.Symphonia.Services.Exceptions;
	using Base;


	public class PullEventsService : Service
	{
		/// <summary>
		/// Supplies connection parameters, the KeepConnected and ProviderConnected flags, the info
		/// item list and SetDisconnected, all of which this class relies on.
		/// </summary>
		private SharedServicesProvider m_provider;
		/// <summary>
		/// Current management object that carries the pull requests; InitializePullEvents replaces
		/// it, and the old one is detached and cleaned up first.
		/// </summary>
		private EventBrokerManagement m_managementEventBroker;
		private EventBrokerService m_serviceEventBroker;
		private Thread m_ThreadReceivedEvents;
		/// <summary>
		/// True once a DoQueue thread has been started for the current connection; every disconnect
		/// path clears it so the next InitializePullEvents starts a fresh thread.
		/// </summary>
		private bool m_bIsThreadReceivedEventsStarted;
		private StartDelegateThread m_StartDelegateThread;	
		/// <summary>
		/// The synchronized wrapper's SyncRoot doubles as the monitor for Wait/Pulse between the
		/// completion handler (producer) and DoQueue (consumer).
		/// </summary>
		private Queue m_Queue = Queue.Synchronized(new Queue());
		/// <summary>
		/// Set just before an asynchronous pull is issued and cleared when it completes, fails,
		/// times out or the connection drops; PullEvents refuses to issue a second request while it
		/// is set.
		/// </summary>
		private volatile bool m_bPlullEventsRequestPending;
		/// <summary>
		/// One-shot watchdog: it is started after each request and stopped on completion, so it
		/// fires only when no answer arrives within the interval, or 15 s after a network change.
		/// </summary>
		private System.Timers.Timer m_tmrNewRequest;
		/// <summary>
		/// Read from the registry with a default of 900000 ms, i.e. 15 minutes; NewRequest_Elapsed
		/// restores it after OnNetworkChanged shortens it.
		/// </summary>
		private int m_iNewRequestInterval;
		/// <summary>
		/// Status entry registered with the provider in Start and removed in Stopp; its state is
		/// switched between Connected, Disconnecting and Disconnected as the link changes.
		/// </summary>
		private InfoItem m_Infoitem = new InfoItem("PullEventsService", ComponentStates.Connected, "", "");
		private static readonly string l_sDisconnectText = Siemens.Runtime.Lng.GetString("PullEventsService", "DisconnectText.Text", "PullEventsService is not connected");
		private static readonly string l_sDisconnectSolutionText = Siemens.Runtime.Lng.GetString("PullEventsService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
		private static readonly string l_sConnectionProblemText = string.Format(Siemens.Runtime.Lng.GetString("EventBrokerService", "ConnectionProblemText.Text", "{0} has lost the connection to the PridaLor server."), "EventbrokerService");
		/// <summary>
		/// Used only by the overload path and incremented on every overload retry, so each retry
		/// allows a longer wait; e.g. at 5 the delay is 5 * 3000 * random in [0,1), under 15000 ms.
		/// </summary>
		private int m_iRetryCounter = 1; //Number of calls for a new pullevent
		private int m_iInitialDelayTime = 3000; //3 seconds delay for new pullevent
        /// <summary>
        /// Upper bound for that delay; once the counter reaches 20 the product can exceed it, and
        /// the delay is clamped to 60000 ms.
        /// </summary>
        private int m_iMaxDelayTime = 60000; //60 seconds
        /// <summary>
        /// One generator shared by both backoff computations.
        /// </summary>
        private Random m_Random = new Random();

		public PullEventsService(SharedServicesProvider provider, EventBrokerService serviceEventBroker) : base(provider, "", "", false)
		{
			if (Trace.Active)
                TWE("PullEventsService.ctor", null);

			m_provider = provider;

			m_serviceEventBroker = serviceEventBroker;

			// These two handlers drive the whole lifecycle: Connected starts the pull loop and
			// Disconnected tears it down.
			m_serviceEventBroker.Connected += new EventHandler(Provider_Connected);
			m_serviceEventBroker.Disconnected += new EventHandler(Provider_Disconnected);

			// Timer values for PullEvents
			m_iNewRequestInterval = Siemens.OptiClient.Runtime.Registry.ReadInt32("PullEventsRequestTimeout", 900000);
			TW("InitializePullEvents PullEventsRequestTimeout: " + m_iNewRequestInterval.ToString() + "ms");
			//init Timer
			m_tmrNewRequest = new System.Timers.Timer(m_iNewRequestInterval);
			// AutoReset false below makes each Start arm exactly one Elapsed call, so
			// NewRequest_Elapsed decides itself whether anything is re-armed.
			m_tmrNewRequest.Stop();
			m_tmrNewRequest.AutoReset = false;
			m_tmrNewRequest.Elapsed += new ElapsedEventHandler(NewRequest_Elapsed);

			// Both network events share one handler, which only reschedules a full
			// reinitialization through the timer.
			NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(OnNetworkChanged);
			NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(OnNetworkChanged);

			// Provider_Connected runs Start through this named helper at below normal priority
			// rather than calling it directly, so the connect and retry loop in
			// InitializePullEvents does not run on the event raiser's thread.
			m_StartDelegateThread = new StartDelegateThread("PullEventsStartDelegateThread", ThreadPriority.BelowNormal, 1500,
				new MethodDelegate(this.Start), null);
			if (Trace.Active)
				TWL("PullEventsService.ctor", null);
		}

		#region member: NewRequest

		// manage "Waiting..." from Server
		private void NewRequest_Elapsed(object sender, ElapsedEventArgs e)
		{
			// Reached when a request got no answer within the interval or after a network change;
			// either way the connection is rebuilt from scratch.
			TWE("PullEventsService - NewRequest_Elapsed", "");
			try
			{
				//invoke a new request
				m_tmrNewRequest.Stop();
				// Puts back the configured interval, which OnNetworkChanged may have set to 15000.
				m_tmrNewRequest.Interval = m_iNewRequestInterval;
				// Must be cleared before reinitializing, otherwise PullEvents at the end of
				// InitializePullEvents would see a request still pending and issue none.
				m_bPlullEventsRequestPending = false;
				this.InitializePullEvents();
			}
			catch (Exception ex)
			{
				// Failures are only logged; the timer is not re-armed here, so the next attempt
				// depends on another event.
				Siemens.Diagnostics.Failure.DoStackTrace(ex);
			}
			TWL("PullEventsService - NewRequest_Elapsed", null);
		}

		private void OnNetworkChanged(object sender, EventArgs e)
		{
			TWE("PullEventsService - OnNetworkChanged", "");
			// Stop before Start restarts the countdown, so a burst of network events yields one
			// reinitialization 15 s after the last of them.
			m_tmrNewRequest.Stop();

			//invoke a new request in 15 seconds
			m_tmrNewRequest.Interval = 15000;
			m_tmrNewRequest.Start();

			TWL("PullEventsService - OnNetworkChanged", null);
		}

		#endregion member: NewRequest

		#region event handlers Provider_Disconnected, Provider_Connected
		private void Provider_Disconnected(object sender, EventArgs e)
		{
			TWE("PullEventsService - Provider_Disconnected", "Connected = " + e.ToString());

			if (m_tmrNewRequest != null)
				m_tmrNewRequest.Stop();
		
			//reset values
			m_bPlullEventsRequestPending = false;
			// IsConnected must be false before the pulse below; the woken DoQueue thread finds the
			// queue empty, gets a null item, re-checks IsConnected and exits its loop.
			this.IsConnected = false;
			m_bIsThreadReceivedEventsStarted = false;
			// stop queue
			lock (m_Queue.SyncRoot)
				Monitor.Pulse(m_Queue.SyncRoot);

			// Removes the info item and detaches the completion handler so a late answer from the
			// old request is ignored.
			this.Stopp();

			TWL("PullEventsService - Provider_Disconnected", null);
		}

		private void Provider_Connected(object sender, EventArgs e)
		{
			TWE("PullEventsService - Provider_Connected", "Connected = " + e.ToString());

			//Stop current pullevents request
			if (m_tmrNewRequest != null)
				m_tmrNewRequest.Stop();
			// Cleared so that InitializePullEvents creates a new DoQueue thread for this
			// connection.
			m_bIsThreadReceivedEventsStarted = false;

			m_StartDelegateThread.Start();
			TWL("PullEventsService - Provider_Connected", null);
		}
		#endregion event handlers Provider_Disconnected, Provider_Connected


		#region member Start(), Stopp(), InitializePullEvents()

		internal void Start()
		{
			TWE("PullEventsService - Start", null);
			// The info item is added before connecting so its state changes during the retry loop
			// are visible.
			m_provider.AddInfoItem(m_Infoitem);

			InitializePullEvents();
			TWL("PullEventsService - Start", null);
		}

		internal void Stopp()
		{
			TWE("PullEventsService - Stopp", null);
			// Only the completion handler is detached here; the management object itself is kept
			// until InitializePullEvents replaces it.
			m_provider.RemoveInfoItem(m_Infoitem);

			if (m_managementEventBroker != null)
				m_managementEventBroker.pullEventsCompleted -= new Siemens.Symphonia.Services.EventBrokerWebService.pullEventsCompletedEventHandler(EventBrokerService_PullEventsCompleted);
			TWL("PullEventsService - Stopp", null);
		}
		#endregion methods: Start() and Stopp()

		#region PridaLor - managment
		private void InitializePullEvents()
		{
			TWE("PullEventsService - InitializePullEvents", null);
			// Without the broker's management service nothing can be pulled; this returns without
			// arming the timer, so no retry is scheduled from here.
			if (m_serviceEventBroker.EventBrokerManagement == null || (m_serviceEventBroker.EventBrokerManagement as Siemens.Symphonia.Services.Service).ServiceInfo == null)
			{
				TWL("PullEventsService - InitializePullEvents cannot proceed because the EventBrokerManagement is null", null);
				return;
			}

			Siemens.Symphonia.Services.ServiceResultArgs e = new Siemens.Symphonia.Services.ServiceResultArgs(false);

			try
			{
				// connect to event broker management module (pull)
				int iRetry = 1;
                // Local backoff values for the connect loop, separate from the member counter used
                // for overload errors, so they restart at 1 on every call.
                int iInitialDelayTime = 3000; // 3 seconds
                int iMaxDelayTime = 60000; // 60 seconds
                do
				{
					// disconnect previous object
					if (m_managementEventBroker != null)
					{
						m_managementEventBroker.ConnectedChanged -= new EventHandler(ManagementEventBroker_ConnectedChanged);
						m_managementEventBroker.pullEventsCompleted -= new Siemens.Symphonia.Services.EventBrokerWebService.pullEventsCompletedEventHandler(EventBrokerService_PullEventsCompleted);
						m_managementEventBroker.CleanUp();
					}

					m_managementEventBroker =
						new EventBrokerManagement(m_serviceEventBroker.EventBrokerManagement as Siemens.Symphonia.Services.Service);

					// to avoid errors in eventbrokerservices check if sso is configured
					// mq-006186 for not sso configured PridaLor clients
					e = m_managementEventBroker.Start(
						m_provider.Parameters.Connection.Server, m_provider.Parameters.Connection.Port,
						m_provider.Parameters.Connection.Userid, m_provider.Parameters.Connection.PasswordDecrypt,
						m_provider.Parameters.Connection.UseHttps, m_provider.Parameters.Connection.UseStandardProxy,
						m_provider.Parameters.Connection.SingleSignOn);

					// A null ServiceInfo after Start is treated as a failed connect.
					if (m_managementEventBroker.ServiceInfo == null)
					{
						if (m_provider.KeepConnected == false)
						{
							// Leaves the loop with ServiceInfo still null; the code after the loop
							// then runs with this unconnected object.
							break;
						}

						// Randomized linear backoff: attempt 3 gives 3 * 3000 * random in [0,1),
						// i.e. 0 to 8999 ms, and from attempt 21 on values above 60000 are
						// possible and clamped below.
						int delayTime = (int)(iRetry++ * iInitialDelayTime * m_Random.NextDouble());
						
						if (delayTime > iMaxDelayTime)
						{
							delayTime = iMaxDelayTime;
						}
                        m_Infoitem.ChangeTo(ComponentStates.Disconnected, l_sDisconnectText, l_sDisconnectSolutionText);
                    
						TW("delayTime for reconnect = " + delayTime.ToString());

						// Only a tenth of the computed delay is passed to WaitingForReconnect.
						int ReconnectWaitTime = delayTime / 10;
						m_managementEventBroker.WaitingForReconnect(ReconnectWaitTime);
					}
				}
				while (m_provider.KeepConnected && m_managementEventBroker.ServiceInfo == null);

				// Handlers are attached only after the loop, so they hook only the object that is
				// kept.
				m_managementEventBroker.ConnectedChanged += new EventHandler(ManagementEventBroker_ConnectedChanged);
				m_managementEventBroker.pullEventsCompleted += new
					Siemens.Symphonia.Services.EventBrokerWebService.pullEventsCompletedEventHandler(EventBrokerService_PullEventsCompleted);

				if (!m_bIsThreadReceivedEventsStarted)
				{
					m_ThreadReceivedEvents = new Thread(new ThreadStart(DoQueue));
					m_ThreadReceivedEvents.IsBackground = true;
					m_ThreadReceivedEvents.Priority = ThreadPriority.BelowNormal;
					m_ThreadReceivedEvents.Name = "PullEventsQueueThread";
			
					// Set before the thread starts because DoQueue loops only while IsConnected;
					// set later, the new thread could see false and exit at once.
					this.IsConnected = true;
					m_ThreadReceivedEvents.Start();
			
					m_bIsThreadReceivedEventsStarted = true;
				}
		
				// Reaches Connected even when the loop was left early without a ServiceInfo.
				m_Infoitem.ChangeTo(ComponentStates.Connected);

				TWL("PullEventsService - InitializePullEvents", null);

				//Start PullEvents
				this.PullEvents();
				// The success path returns here, so the memory usage log below is written only
				// after a caught failure.
				return;
			}
			catch (Exception ex)
			{
                TW("PullEventsService - InitializePullEvents failed:" + ex.Message + "\n\n" + ex.StackTrace);

				// Same teardown as a disconnect: stop the queue thread and let the next
				// initialization start a new one.
				this.IsConnected = false;
				lock (m_Queue.SyncRoot)
					Monitor.Pulse(m_Queue.SyncRoot);
				m_bIsThreadReceivedEventsStarted = false;
			}
			Siemens.Diagnostics.SystemInfo3.LogMemoryUsage("PullEventsService started");

			TWL("PullEventsService - InitializePullEvents", null);
		}

		private void ManagementEventBroker_ConnectedChanged(object sender, EventArgs e)
		{
			// Mirrors the management object's connection state into the info item without touching
			// the pull loop.
			if (this.m_managementEventBroker.Connected)
				m_Infoitem.ChangeTo(ComponentStates.Connected);
			else
				// mq-002263
				m_Infoitem.ChangeTo(ComponentStates.Disconnecting, l_sConnectionProblemText, l_sDisconnectSolutionText);
		}

		private void PullEvents()
		{
			TWE("PullEvents", "");
			try
			{
				// check if a pullevents request is already waiting..
				// this should not happen
				if (m_bPlullEventsRequestPending == false)
				{
					// When not connected nothing is sent and the timer stays idle, so the loop
					// stops until something reinitializes it.
					if (this.IsConnected == true)
					{
						// The flag is set before the call so that a completion arriving on another
						// thread clears it afterwards, not before.
						m_bPlullEventsRequestPending = true;
                        m_managementEventBroker.PullEventsAsync(m_serviceEventBroker.GetSessionID());
                        // Armed after the request is sent; it is stopped again in the completion
                        // handler.
                        m_tmrNewRequest.Start();
					}
				}
			}
			catch (Exception e)
			{
				Siemens.Diagnostics.Failure.DoDevelopmentRequest(e);
				//set the pullevents retry to false
				m_tmrNewRequest.Stop();
				m_bPlullEventsRequestPending = false;
		
				// A failed issue is retried later through the timer, which runs a full
				// reinitialization, and only while still connected, so a disconnect does not spin here.
				if (this.IsConnected)
					this.OnNetworkChanged(this, EventArgs.Empty);
			}

			TWL("PullEvents", null);
		}

        private void EventBrokerService_PullEventsCompleted(
            object sender, Siemens.Symphonia.Services.EventBrokerWebService.pullEventsCompletedEventArgs e)
		{
			//terminate command to be sure
			m_bPlullEventsRequestPending = false;
			m_tmrNewRequest.Stop();

			if (e.Error != null)
			{
				TWE("PullEventsService - PullEventsService_PullEventsCompleted an error was received, error type: " + e.Error.GetType().ToString(), null);
				// Matches a SocketException exactly two levels below the reported error, e.g.
				// Error, then its inner exception, then that one's inner SocketException.
				if (e.Error.InnerException != null && e.Error.InnerException.InnerException != null && e.Error.InnerException.InnerException is System.Net.Sockets.SocketException)
				{
					TW("PullEventsService - PullEventsService_PullEventsCompleted - " + e.Error.GetType().ToString() + "=" + e.Error.InnerException.InnerException.Message);
					TW("PullEventsService - Network connection is interrupted, eg. networkcable on PC site is disconnected");
					Siemens.Diagnostics.Failure.DoStackTrace(e.Error.InnerException);

					// Acts only while the provider is connected and meant to stay so; otherwise
					// the method just returns.
					if (m_provider.ProviderConnected == true && m_provider.KeepConnected)
					{
						TW("PullEventsService - Starting Provider Reconnect");
				
						// Disconnect service
						if (m_managementEventBroker != null)
							m_managementEventBroker.pullEventsCompleted -= new Siemens.Symphonia.Services.EventBrokerWebService.pullEventsCompletedEventHandler(EventBrokerService_PullEventsCompleted);
				
						if (this.IsConnected == true)
						{
							// mq-003554; es gibt mehrere Netzwerkfehler wie Servernetzwerkkabel gezogen
							this.IsConnected = false;
							m_bIsThreadReceivedEventsStarted = false;
							// stop queue
							lock (m_Queue.SyncRoot)
								Monitor.Pulse(m_Queue.SyncRoot);

							// mq-004163, mq-004181: Nicht "direkt" verbinden, da z.B. bei einem dauerhaften Fehler weiterhin (endlos) versucht wird, eine Verbindung herzustellen
							m_provider.SetDisconnected(30000);
						}
						TWL("PullEventsService - System.Net.Sockets.SocketException: the network connection is lost, restart PridaLor provider", false);
					}
					return;
				}
				else if (e.Error is System.Net.WebException)
				{
					//mq-005986
					TW("PullEventsService - System.Net.WebException: " + e.Error.Message);
					Siemens.Diagnostics.Failure.DoStackTrace(e.Error);

					// A WebException with a SocketException one level down hands recovery to the
					// provider after 15000; any other WebException rebuilds the connection right
					// away.
					if (this.IsConnected == true)
					{
						TWL("PullEventsService - System.Net.WebException and service is connected", false);
						this.IsConnected = false;
						m_bIsThreadReceivedEventsStarted = false;

						// stop queue
						lock (m_Queue.SyncRoot)
							Monitor.Pulse(m_Queue.SyncRoot);
								
						// Detached here because InitializePullEvents will attach both handlers
						// again to the new management object.
						m_managementEventBroker.ConnectedChanged -= new EventHandler(ManagementEventBroker_ConnectedChanged);
						m_managementEventBroker.pullEventsCompleted -= new Siemens.Symphonia.Services.EventBrokerWebService.pullEventsCompletedEventHandler(EventBrokerService_PullEventsCompleted);
						// mq-005986                        
                        if (e.Error.InnerException != null && e.Error.InnerException is System.Net.Sockets.SocketException)
						{
							m_provider.SetDisconnected(15000);
                        }
                        else
                        {
                            // Because the thread-started flag was just cleared, this
                            // reinitialization also starts a new DoQueue thread.
                            this.InitializePullEvents();
                        }
					}
					else
					{
						TWL("PullEventsService - System.Net.WebException and service is disconnected, restart PridaLor provider", false);
						m_provider.SetDisconnected(15000);
					}
					return;
				}
				else if (e.Error is SoapException)
				{
					// Recovery depends on the converted error type; a null result or any other
					// type falls through to the immediate re-pull at the end of the error branch.
					SymphoniaException soapExceptionConvertToSymphoniaException = Siemens.Symphonia.Services.Service.ConvertSoapException2SymphoniaException(                    
                        e.Error as SoapException);

					if (soapExceptionConvertToSymphoniaException != null)
					{
						Siemens.Diagnostics.Failure.DoStackTrace(soapExceptionConvertToSymphoniaException, soapExceptionConvertToSymphoniaException.NodesText);
						switch (soapExceptionConvertToSymphoniaException.ErrorType)
						{
							case SymphoniaException.ErrorTypes.SoapException: // 0:
								{
									TW("PullEventsService - SoapException: " + soapExceptionConvertToSymphoniaException.ToString());
							
									this.IsConnected = false;
									m_bIsThreadReceivedEventsStarted = false;
									// stop queue
									lock (m_Queue.SyncRoot)
										Monitor.Pulse(m_Queue.SyncRoot);
							
									m_managementEventBroker.pullEventsCompleted -= new Siemens.Symphonia.Services.EventBrokerWebService.pullEventsCompletedEventHandler(EventBrokerService_PullEventsCompleted);

									TWL("PullEventsService - SymphoniaRuntimeException: unknown sessenId, restart PridaLor provider.", false);
									// Hands reconnection to the provider after 15000 and clears
									// the cached authentication data as well.
									m_provider.SetDisconnected(15000);
									Siemens.Symphonia.Services.Service.ClearDictionaryAuthentication();
									return;
								}

							case SymphoniaException.ErrorTypes.ServiceOverloadException: // 1:
								{
									TWL("PullEventsService - ServiceOverloadException", soapExceptionConvertToSymphoniaException.Message);

									this.IsConnected = false;
									m_bIsThreadReceivedEventsStarted = false;
									// stop queue
									lock (m_Queue.SyncRoot)
										Monitor.Pulse(m_Queue.SyncRoot);

									// Uses the member counter, so waits grow across successive
									// overload errors for the life of this instance.
									int iDelayTime = (int)(m_iRetryCounter++ * m_iInitialDelayTime * m_Random.NextDouble());
									if (iDelayTime > m_iMaxDelayTime)
									{
										iDelayTime = m_iMaxDelayTime;
									}
									TW("delayTime for new pullevents request = " + iDelayTime.ToString());

									int iReConnWaitTime = iDelayTime / 10;
									m_managementEventBroker.WaitingForReconnect(iReConnWaitTime);

									// Rebuilds the management object and, since the flag was
									// cleared, a new DoQueue thread before pulling again.
									this.InitializePullEvents();
									return;
								}
							default:
								{
									break;
								}
						}
					}
				}
				else
				{
					//mq-005986, mq-006397
					Siemens.Diagnostics.Failure.DoStackTrace(e.Error);
				}

				// Reached by unconverted SOAP errors, unhandled error types and any other
				// exception; a new request is issued at once, with no delay.
				this.PullEvents();
			}
			else
			{
				// An empty answer ends the poll; a new one is issued only while the provider is
				// connected and wants to stay so, otherwise the loop stops here.
				if (e.Result.eventDTOs == null || e.Result.eventDTOs.Length == 0)
				{
					TWE("PullEventsService - PullEventsService_PullEventsCompleted", "No Events received");
		
					if (m_provider.ProviderConnected == true && m_provider.KeepConnected)
						this.PullEvents();
		
					TWL("PullEventsService - PullEventsService_PullEventsCompleted", null);
					return;
				}

				try
				{
					TWE("PullEventsService - PullEventsService_PullEventsCompleted", e.Result.eventDTOs.Length.ToString() + " Events received");
					// mq-003260
					foreach (Siemens.Symphonia.Services.EventBrokerWebService.EventDTO dto in e.Result.eventDTOs)
					{
						// Null entries are reported and skipped so one bad DTO does not drop the
						// rest of the batch.
						if (dto == null || dto.content == null)
						{
							Siemens.Diagnostics.Failure.DoDevelopmentRequest("EventDto is null or content of EventDTO is null");
							continue;
						}

						string sEventID = GetEventId(dto);
						// Content types that GetEventId does not know yield null and the event is
						// dropped.
						if (!string.IsNullOrEmpty(sEventID))
						{
							TW("PullEventsService - Eventing for '" + dto.content.GetType().ToString() + "' to all receivers");
							//mq-009444
							// Queue event in internal receiver queue						
							foreach (EventHandler<EventBrokerEventArgs> eventHandler in m_serviceEventBroker.GetEventHandlers(sEventID))
							{
								try
								{
									TW("PullEventsService - Eventing '" + dto.content.GetType().ToString() + "' to '" + eventHandler.Method.Name + "'");
									// Pulse may only be called while owning the monitor, so the
									// enqueue and the signal share one lock.
									lock (m_Queue.SyncRoot)
									{
										m_Queue.Enqueue(new ReceivedSymphoniaEvent(eventHandler, dto.content));
										// flag signalisieren
										Monitor.Pulse(m_Queue.SyncRoot);
									}
								}
								catch (Exception ex)
								{
									// A failure for one handler is logged with the event id and
									// does not stop delivery to the others.
									Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex, sEventID);
								}
							}
							TW("PullEventsService - Evented for '" + dto.content.GetType().ToString() + "'");
						}
					}
				}
				catch (Exception ex)
				{
					Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex);
				}
		
				// Unlike the empty case, a non-empty batch always re-pulls, without checking
				// KeepConnected.
				this.PullEvents();
			}
			TWL("PullEventsService - PullEventsService_PullEventsCompleted", null);
		}
		#endregion methods: InitializePullEvents(), PullEvents()

		#region EventQueue
		/// <summary>
		/// Consumer loop: takes one item at a time under the lock and invokes its handler outside
		/// the lock, so a slow handler does not block the completion handler from enqueuing.
		/// </summary>
		private void DoQueue()
		{
			try
			{
				if ( Siemens.Diagnostics.Trace.Active )
					TWE("DoQueue MessageReceiverThread", "");

				object oItem = null;
				while (this.IsConnected)
				{
					lock (m_Queue.SyncRoot)
					{
						if (m_Queue.Count == 0)
						{
							// Wait releases the lock until a pulse; each enqueue pulses and the
							// thread waits only when the queue is empty, so items are not left
							// unnoticed.
							Monitor.Wait(m_Queue.SyncRoot);
							// The queue can still be empty on wake-up when the pulse came from a
							// disconnect path; the null item below then ends in a trace and the
							// loop re-checks IsConnected.
							if (m_Queue.Count > 0)
							{
								try
								{
									TW("PullEventsService - Event in queue");
									oItem = m_Queue.Dequeue();
								}
								catch (ThreadAbortException)
								{
									TW("ThreadAbortException");
								}
								catch (Exception ex)
								{
									Siemens.Diagnostics.Failure.DoException(ex);
								}					
							}
							else
                                oItem = null;
                        }
                        else
                        {
							try
							{
								TW("PullEventsService - Event in queue");
								oItem = m_Queue.Dequeue();
							}
							catch (ThreadAbortException)
							{
								TW("ThreadAbortException");
							}
							catch (Exception ex)
							{
								Siemens.Diagnostics.Failure.DoException(ex);
							}					
						}
					}
			
					try
					{
						if (oItem == null)
						{
							TW("message in event is null!");
						}                                                                                                                              
						else
						{
							//mq-003260
							ReceivedSymphoniaEvent message = oItem as ReceivedSymphoniaEvent;
							if (message != null)
							{
								// Runs the subscriber on this background thread, with this service
								// as sender.
								message.Eventhandler(this, new EventBrokerEventArgs(message.Content));
							}
							else
							{
								TW("PullEventsService - no message in this event");
							}
						}
					}
					catch (ThreadAbortException)
					{
						TW("ThreadAbortException");
					}
					catch (Exception ex)
					{
						Siemens.Diagnostics.Failure.DoException(ex, oItem.ToString());
					}
				}
		
				// Events still queued when the connection drops are discarded, not delivered.
				lock (m_Queue.SyncRoot)
					m_Queue.Clear();

				if ( Siemens.Diagnostics.Trace.Active )
					TWL("DoQueue MessageReceiverThread", null);
			}
			catch (ThreadAbortException)
			{
				TW("ThreadAbortException");
			}
			catch (Exception ex)
			{
				Siemens.Diagnostics.Failure.DoException(ex);
			}
		}

		#endregion Queue
        /// <summary>
        /// Maps the exact full runtime type name of the event content to the key under which
        /// handlers are registered with the broker service. Several types share one key, e.g.
        /// JournalAddedEvent and JournalDeletedEvent both give "Journal". An unlisted type is
        /// traced and yields null, and the caller drops that event.
        /// </summary>
        private string GetEventId(Siemens.Symphonia.Services.EventBrokerWebService.EventDTO eventdto)
        {
            string strEventContent = eventdto.content.GetType().ToString();
            switch (strEventContent)
	        {
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceUserStatusUpdateEvent":
		        {
			        return "V2PresenceUserStatusUpdateEvent";
		        }
	            case "Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceAggregatedMediaUpdateEvent":
		        {
			        return "V2PresenceAggregatedMediaUpdateEvent";
		        }
	            //mq-25499: eventing for devices
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2PresencePromptingEvent":
		        {
			        return "V2PresencePromptingEvent";
		        }
	            case "Siemens.Symphonia.Services.EventBrokerWebService.AuthenticationInvalidEvent":
		        {
			        return "AuthenticationInvalidEvent";
		        }
	            case "Siemens.Symphonia.Services.EventBrokerWebService.V2PresenceStatusUpdateEvent":
		        {
			        return "V2PresenceStatusUpdateEvent";
		        }
	            case "Siemens.Symphonia.Services.EventBrokerWebService.TmwConditionMetEvent":
		        {
			        return "com.siemens.symphonia.tmw.generated.interf.TmwConditionMetEvent";
		        }
		        //vcc eventing 
                case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceCreatedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceDeletedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceInitiatorCannotJoinEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceLockedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceStartedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceStoppedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceStoppedInitiatorCantJoinEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceUnlockedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceUpdatedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceMutedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2ConferenceUnmutedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserAddedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserCantBeReachedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserConnectingEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserDeletedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserDisconnectedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserJoinedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserMutedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserRejectedAcceptRejectEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserTimedOutOnAcceptRejectEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserUnMutedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserUpdatedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2VoiceConferenceUpdatedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2WebConferenceDeletedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2WebConferenceScheduledEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2WebConferenceUpdatedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2WebConferenceFailedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.V2UserSpeakingEvent":
		        {
			        return "com.siemens.symphonia.virtualconferencecontroller.eventing.impl.VCCEventPublisherImpl";
		        }
		        case "Siemens.Symphonia.Services.EventBrokerWebService.JournalAddedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.JournalDeletedEvent":
		        {
			        return "Journal";
		        }
		        //user service eventing
		        case "Siemens.Symphonia.Services.EventBrokerWebService.DeviceCreateEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.DeviceDeleteEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.DeviceUpdateEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListCreateEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListDeleteEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.NamedDeviceListUpdateEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.PreferredDeviceChangeEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.PreferredNamedDeviceListChangeEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.PreferredTargetChangeEvent":
		        //user eventing
		        case "Siemens.Symphonia.Services.EventBrokerWebService.UserEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.UserDeleteEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.UserUpdateEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.UserCreateEvent":
		            {
		                return "userservice";
		            }

		        case "Siemens.Symphonia.Services.EventBrokerWebService.ActiveRuleSetChangedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.RuleSetChangedEvent":
		        {
			        return "com.siemens.symphonia.rulescmp.RuleSetEvents";
		        }
		        //mq-11743,14903
                case "Siemens.Symphonia.Services.EventBrokerWebService.IMLogoffEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMLoginEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMReceivedMsgEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMAddParticipantFailedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMParticipantRoleChangedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMParticipantRemovedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMParticipantAddedEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMComposingStatusEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMErrorEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMStatusEvent":
		        case "Siemens.Symphonia.Services.EventBrokerWebService.IMIncomingSessionEvent":
		        {
			        return "instantmessageevents";
		        }
		        default:
		        {
			        TW("Unknown content type in event: " + strEventContent);
			        return null;
		        }
	        }
        }

		/// <summary>
		/// Writes an entry trace line, adding the parameters only when they are not empty; it does
		/// nothing when tracing is off.
		/// </summary>
		private void TWE(string sName, string sParameters)
		{
			if ( !Trace.Active )
				return;

			if (string.IsNullOrEmpty(sParameters))
				this.TW(sName + " (E)");
			else
				this.TW(sName + " (E) - " + sParameters);
		}

		/// <summary>
		/// Writes a leave trace line; a non-null value is appended via ToString, so passing false
		/// prints "Return = False".
		/// </summary>
		private void TWL(string sName, object oReturn)
		{
			if ( !Trace.Active )
				return;
			if (oReturn == null)
				TW(sName + " (L)");
			else
				TW(sName + " (L) - Return = " + oReturn.ToString());
		}

		/// <summary>
		/// All trace output of this class goes through here under the "SSPES" category and costs
		/// nothing but the check when tracing is off.
		/// </summary>
		private void TW(string sText)
		{
			if ( !Trace.Active )
				return;

			Trace.WriteLine(sText, "SSPES");
		}
	}
}

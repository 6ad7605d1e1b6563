/*
 * Manages the lifecycle of an external IPC endpoint process and the connection to it. It also
 * forwards the endpoint's status, component, indicator, client-count and address notifications to
 * one registered listener. Each public operation comes in up to three forms. A parameterless form
 * passes null request parameters. A blocking form sends a request, waits on the returned handle
 * and maps the reply to an API type. A callback form passes a listener wrapper with the request,
 * or runs a task object. The `listener` and `subscription` fields are shared between add/remove
 * and the three notification entry points. Notifications reach a caller only after
 * `addLifecycleEventListener` has stored a listener.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.CallbackHandler;
using Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.ProcessLauncher;
using Siemens.NorsaRio.Sdk.Osc.Windows;
using System;
using System.IO;
using ConnectionHandler = Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling.ConnectionHandler;
using EventHandler = Siemens.NorsaRio.Sdk.Osc.Common.EventHandler;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;
using ComponentInfo = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.ComponentInfo;
using SWUpdateInfo = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.SWUpdateInfo;
using LANAdapter = Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.LANAdapter;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// Implementing the event, connection-state and IP-address listener interfaces lets one object
    /// receive three separate notification sources, all of which end at the same stored listener.
    /// </summary>
    public class LifecycleDelegateImpl : AbstractDelegate, LifecycleDelegate, EventHandler, ConnectionStateListener, IPAddressChangedListener
    {
        /// <summary>
        /// Shared logger, used here for unknown events and for failed stop requests.
        /// </summary>
        private static readonly PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// The single lifecycle listener; a second add replaces the first, and while it is null
        /// every incoming notification is dropped without error.
        /// </summary>
        private LifecycleEventListener listener;
        /// <summary>
        /// Handle returned by subscribe for the lifecycle event group, kept so
        /// removeLifecycleEventListener can hand it back to unsubscribe.
        /// </summary>
        private Subscription subscription;

        public LifecycleDelegateImpl()
        {
            // Registration happens at construction, so onIPAddressListChanged can fire before any
            // listener is added; in that case it simply does nothing.
            IPAddressObserver.getInstance().addIPAddressListChangedListener(this);
        }

        public void start()
        {
            start((RequestParams)null);
        }

        public void start(RequestParams reqParams)
        {
            // Uses the launcher's default endpoint, then connects; if the factory returns no
            // handler or the handler has no connection, the method returns without connecting and
            // without an error.
            ProcessLauncher.ProcessLauncher.Launch();
            ConnectionHandler handler = ConnectionHandlerFactory.getInstance();

            if (handler != null)
            {
                Connection connection = handler.getConnection();
                if (connection != null)
                {
                    connection.connect();
                }
            }
        }

        public void start(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // The callback form always passes true, so like start(RequestParams) it launches the
            // endpoint before connecting.
            new StartTask(true, listener, reqParams).execute();
        }

        public void start(bool startIpcEndpoint)
        {
            start(startIpcEndpoint, (RequestParams)null);
        }

        public void start(bool startIpcEndpoint, RequestParams reqParams)
        {
            // With false, nothing is launched but the connect is still attempted, so this form can
            // attach to an endpoint that is already running.
            if (startIpcEndpoint)
            {
                ProcessLauncher.ProcessLauncher.Launch();
            }

            ConnectionHandler handler = ConnectionHandlerFactory.getInstance();
            if (handler != null)
            {
                Connection connection = handler.getConnection();
                if (connection != null)
                {
                    connection.connect();
                }
            }
        }

        public void start(bool startIpcEndpoint, LifecycleCallbackListener listener, RequestParams reqParams)
        {
            new StartTask(startIpcEndpoint, listener, reqParams).execute();
        }

        public void start(String ipcEndpoint)
        {
            start(ipcEndpoint, (RequestParams)null);
        }

        public void start(String ipcEndpoint, RequestParams reqParams)
        {
            // Null and empty are told apart so the caller gets ArgumentNullException for null and
            // ArgumentException for an empty string, both before anything is launched.
            if (string.IsNullOrEmpty(ipcEndpoint))
            {
                if (ipcEndpoint == null)
                {
                    throw new ArgumentNullException("Full qualified program name of the IPC Endpoint must not null.");
                }
                else
                {
                    throw new ArgumentException("Full qualified program name of the IPC Endpoint must not empty.");
                }
            }
            // File.Exists returns false for a directory or an inaccessible path, so, for example,
            // passing a folder name fails here rather than at launch.
            if (!File.Exists(ipcEndpoint))
            {
                throw new ArgumentException("IPC Endpoint does not exist.");
            }

            // Launches the given program instead of the default one, then connects the same way as
            // the other start forms.
            ProcessLauncher.ProcessLauncher.Launch(ipcEndpoint);
            ConnectionHandler handler = ConnectionHandlerFactory.getInstance();

            if (handler != null)
            {
                Connection connection = handler.getConnection();
                if (connection != null)
                {
                    connection.connect();
                }
            }
        }

        public void start(String ipcEndpoint, LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // Validation runs synchronously on the caller's thread, so argument errors are thrown
            // to the caller instead of being reported through the callback listener.
            if (string.IsNullOrEmpty(ipcEndpoint))
            {
                if (ipcEndpoint == null)
                {
                    throw new ArgumentNullException("Full qualified program name of the IPC Endpoint must not null.");
                }
                else
                {
                    throw new ArgumentException("Full qualified program name of the IPC Endpoint must not empty.");
                }
            }
            if (!File.Exists(ipcEndpoint))
            {
                throw new ArgumentException("IPC Endpoint does not exist.");
            }
            // The task receives the path and does the launch and connect work itself; this method
            // returns as soon as execute is called.
            new StartTask(ipcEndpoint, listener, reqParams).execute();
        }

        public void startIPCEndpoint(String ipcEndpoint)
        {
            startIPCEndpoint(ipcEndpoint, (RequestParams)null);
        }

        public void startIPCEndpoint(String ipcEndpoint, RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(ipcEndpoint))
            {
                if (ipcEndpoint == null)
                {
                    throw new ArgumentNullException("Full qualified program name of the IPC Endpoint must not null.");
                }
                else
                {
                    throw new ArgumentException("Full qualified program name of the IPC Endpoint must not empty.");
                }
            }
            if (!File.Exists(ipcEndpoint))
            {
                throw new ArgumentException("IPC Endpoint does not exist.");
            }

            // Only launches the process; unlike start(String, RequestParams) no connection is
            // opened afterwards.
            ProcessLauncher.ProcessLauncher.Launch(ipcEndpoint);
        }

        public void startIPCEndpoint(String ipcEndpoint, LifecycleCallbackListener listener, RequestParams reqParams)
        {
            if (string.IsNullOrEmpty(ipcEndpoint))
            {
                if (ipcEndpoint == null)
                {
                    throw new ArgumentNullException("Full qualified program name of the IPC Endpoint must not null.");
                }
                else
                {
                    throw new ArgumentException("Full qualified program name of the IPC Endpoint must not empty.");
                }
            }
            if (!File.Exists(ipcEndpoint))
            {
                throw new ArgumentException("IPC Endpoint does not exist.");
            }
            // Same validation as the blocking form, then the launch is handed to a task that
            // reports to the listener.
            new StartIPCEndpointTask(ipcEndpoint, listener, reqParams).execute();
        }

        public void stop()
        {
            // Only disconnects the IPC connection; no stop request is sent, so the endpoint
            // process is not asked to exit.
            closeIPCConnection();
        }

        public void stop(RequestParams reqParams)
        {
            closeIPCConnection();
        }

        public void stop(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // Passes false, so the callback form of plain stop never asks the endpoint process to
            // stop.
            new StopTask(false, listener, reqParams).execute();
        }

        public void stop(bool stopIpcEndpoint)
        {
            // The stop request must go out before the disconnect because it travels over the
            // connection that closeIPCConnection closes; failures of the request are logged inside
            // the helper, so the disconnect still runs.
            sendStopODCAndWait(stopIpcEndpoint, null);
            closeIPCConnection();
        }

        public void stop(bool stopIpcEndpoint, RequestParams reqParams)
        {
            sendStopODCAndWait(stopIpcEndpoint, reqParams);
            closeIPCConnection();
        }

        public void stop(bool stopIpcEndpoint, LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // The flag decides inside StopTask whether the endpoint is asked to stop before the
            // connection closes.
            new StopTask(stopIpcEndpoint, listener, reqParams).execute();
        }

        public ConnectionStatus getConnectionStatus()
        {
            return getConnectionStatus((RequestParams)null);
        }

        public void stopIPCEndpoint()
        {
            stopIPCEndpoint((RequestParams)null);
        }

        public void stopIPCEndpoint(RequestParams reqParams)
        {
            // Sends the stop request and waits for its reply but leaves the IPC connection open;
            // any exception from sending or waiting reaches the caller.
            var requestHandle = stopIPCEndpointAsync(null, reqParams);
            requestHandle.awaitReply();
        }

        public void stopIPCEndpoint(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            stopIPCEndpointAsync(listener, reqParams);
        }

        /// <summary>
        /// Uses the StopIPCEndpoint callback wrapper instead of LifecycleCallbackHandler, so
        /// replies to this request reach the listener through that wrapper's handling.
        /// </summary>
        private RequestHandle stopIPCEndpointAsync(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            StopOdcRequest req = new StopOdcRequest();

            if (listener != null)
            {
                CallbackListener callback = new StopIPCEndpoint(listener);
                return sendRequest(req, callback, reqParams);
            }
            else
            {
                return sendRequest(req, reqParams);
            }
        }

        public ConnectionStatus getConnectionStatus(RequestParams reqParams)
        {
            // Status is read from the local connection object, not requested over IPC, and
            // ConnectionStatusMapper converts the IPC state into the API status type.
            ConnectionState connectionState = ConnectionHandlerFactory.getInstance().getConnection().getConnectionState();
            ConnectionStatusMapper connectionStatusMapper = ConnectionStatusMapper.getInstance();
            return connectionStatusMapper.mapIPCToAPIStatus(connectionState);
        }

        public void getConnectionStatus(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            new GetConnectionStatusTask(listener, reqParams).execute();
        }

        public ProcessStatus getProcessStatus()
        {
            return getProcessStatus((RequestParams)null);
        }

        public ProcessStatus getProcessStatus(RequestParams reqParams)
        {
            // Answered locally from OdcProcessStatus, without any request to the endpoint.
            return OdcProcessStatus.getStatus();
        }

        public void getProcessStatus(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // The task object runs the lookup and reports the result to the listener instead of
            // returning it.
            new GetProcessStatusTask(listener, reqParams).execute();
        }

        public ComponentInfo[] getComponentInfo()
        {
            return getComponentInfo((RequestParams)null);
        }

        public ComponentInfo[] getComponentInfo(RequestParams reqParams)
        {
            // The reply is cast to the concrete reply type; a reply of another type throws
            // InvalidCastException, and a null reply fails when componentInfos is read.
            GetComponentInfoReply reply = (GetComponentInfoReply)(object)getComponentInfoAsync(null, reqParams).awaitReply();
            return Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.ComponentInfoMapper.mapToAPIObject(reply.componentInfos);
        }

        public void getComponentInfo(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // Returns right away; the reply reaches the listener through the
            // LifecycleCallbackHandler that sendLifecycleRequest wraps around it.
            getComponentInfoAsync(listener, reqParams);
        }

        private RequestHandle getComponentInfoAsync(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            var req = new GetComponentInfoRequest();
            return sendLifecycleRequest(req, listener, reqParams);
        }

        public IndicatorInfo[] getIndicatorInfo()
        {
            return getIndicatorInfo((RequestParams)null);
        }

        public IndicatorInfo[] getIndicatorInfo(RequestParams reqParams)
        {
            // Sends GetIndicatorRequest, waits for its reply, casts it to GetIndicatorReply and
            // maps its indicators to API objects in one expression.
            return IndicatorInfoMapper.mapToAPIObject(((GetIndicatorReply)(object)getIndicatorInfoAsync(null, reqParams).awaitReply()).indicators);
        }

        public void getIndicatorInfo(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            getIndicatorInfoAsync(listener, reqParams);
        }

        private RequestHandle getIndicatorInfoAsync(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            var req = new GetIndicatorRequest();
            return sendLifecycleRequest(req, listener, reqParams);
        }

        public int getClientsConnected()
        {
            return getClientsConnected((RequestParams)null);
        }

        public int getClientsConnected(RequestParams reqParams)
        {
            GetClientsConnectedReply reply = (GetClientsConnectedReply)(object)getClientsConnectedAsync(null, reqParams).awaitReply();
            // The count is returned as sent by the endpoint, with no mapping.
            return reply.count;
        }

        public void getClientsConnected(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            getClientsConnectedAsync(listener, reqParams);
        }

        private RequestHandle getClientsConnectedAsync(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            var req = new GetClientsConnectedRequest();
            return sendLifecycleRequest(req, listener, reqParams);
        }

        public void showMessageWindow(Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.UserInfo info)
        {
            showMessageWindow(info, (RequestParams)null);
        }

        public void showMessageWindow(Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.UserInfo info, RequestParams reqParams)
        {
            // The handle is awaited only so the call blocks until the endpoint has answered; the
            // reply itself is discarded.
            var reqHandle = showMessageWindowAsync(info, null, reqParams);
            reqHandle.awaitReply();
        }

        public void showMessageWindow(Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.UserInfo info, LifecycleCallbackListener listener, RequestParams reqParams)
        {
            showMessageWindowAsync(info, listener, reqParams);
        }

        private RequestHandle showMessageWindowAsync(Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.UserInfo info, LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // Checks run in this order before any request is built: the object, then its text,
            // additional text and title; the first null throws LifecycleDelegateException, also in
            // the callback form.
            if (info == null)
            {
                throw new LifecycleDelegateException("User Information must not be null.");
            }
            if (info.getInfo() == null)
            {
                throw new LifecycleDelegateException("User Information text must not be null.");
            }
            if (info.getAdditionalInfo() == null)
            {
                throw new LifecycleDelegateException("User Information additional text must not be null.");
            }
            if (info.getTitle() == null)
            {
                throw new LifecycleDelegateException("User Information title must not be null.");
            }

            var req = new ShowMessageWindowRequest();

            req.text = info.getInfo();
            req.additionalInfo = info.getAdditionalInfo();
            req.titel = info.getTitle();

            // Each of the three known API statuses maps to its matching remote status; any other
            // value falls back to Info so the request always carries a status.
            switch (info.getStatus())
            {
                case Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.UserInfo.UserInfoStatus.ERROR:
                    req.status = Siemens.OptiClient.RemoteControlObjects.InfoStatus.Error;
                    break;
                case Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.UserInfo.UserInfoStatus.WARNING:
                    req.status = Siemens.OptiClient.RemoteControlObjects.InfoStatus.Warning;
                    break;
                case Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle.UserInfo.UserInfoStatus.INFO:
                    req.status = Siemens.OptiClient.RemoteControlObjects.InfoStatus.Info;
                    break;
                default:
                    req.status = Siemens.OptiClient.RemoteControlObjects.InfoStatus.Info;
                    break;
            }
            return sendLifecycleRequest(req, listener, reqParams);
        }

        public SWUpdateInfo getSWUpdateInfo()
        {
            return getSWUpdateInfo((RequestParams)null);
        }

        public SWUpdateInfo getSWUpdateInfo(RequestParams reqParams)
        {
            // Sends GetSWUpdateInfoRequest, waits for the reply and maps its swUpdateInfo field to
            // the API type.
            return SWUpdateInfoMapper.mapToAPIObject(((GetSWUpdateInfoReply)(object)getSWUpdateInfoAsync(null, reqParams).awaitReply()).swUpdateInfo);
        }

        public void getSWUpdateInfo(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            getSWUpdateInfoAsync(listener, reqParams);
        }

        private RequestHandle getSWUpdateInfoAsync(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            var req = new GetSWUpdateInfoRequest();
            return sendLifecycleRequest(req, listener, reqParams);
        }

        public void addLifecycleEventListener(LifecycleEventListener listener)
        {
            if (listener == null)
            {
                // A null listener is rejected before any field changes, so a failed call leaves
                // earlier registrations in place.
                throw new ArgumentNullException("Lifecycle Event Listener must not be null.");
            }

            // The listener is stored before registering for connection-state changes and
            // subscribing, so a notification that arrives during registration already finds it.
            this.listener = listener;
            ConnectionHandlerFactory.getInstance().getConnection().addConnectionStateListener(this);
            // Subscribes to the lifecycle event group; matching events arrive in handleEvent, and
            // the returned handle is kept for removal.
            subscription = subscribe(typeof(Siemens.OptiClient.RemoteControlObjects.LifecycleEvent), this);
        }

        public void removeLifecycleEventListener(LifecycleEventListener listener)
        {
            if (listener == null)
            {
                throw new ArgumentNullException("Lifecycle Event Listener must not be null.");
            }

            // The argument is only checked for null; whichever listener is currently stored is
            // cleared, and notifications are dropped from this point on.
            this.listener = null;
            ConnectionHandlerFactory.getInstance().getConnection().removeConnectionStateListener(this);
            // unsubscribe is skipped when no subscription was made, for example when remove is
            // called without a prior add.
            if (subscription != null)
            {
                unsubscribe(subscription);
            }
        }

        public string[] getIPAddressList()
        {
            return getIPAddressList((RequestParams)null);
        }

        public string[] getIPAddressList(RequestParams reqParams)
        {
            try
            {
                // Answered locally through INet; any exception is wrapped in
                // LifecycleDelegateException with the original as its inner exception.
                return INet.retrieveIPAddressList();
            }
            catch (Exception e)
            {
                throw new LifecycleDelegateException("Unable to retrieve IP Address Information", e);
            }
        }

        public void getIPAddressList(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // Runs the lookup in a task and reports the list to the listener rather than returning
            // it.
            AsyncCallbackTask asyncTask = new GetIPAddressListTask(listener, reqParams);
            asyncTask.execute();
        }

        public LANAdapter[] getLANAdapter()
        {
            return getLANAdapter((RequestParams)null);
        }

        public LANAdapter[] getLANAdapter(RequestParams reqParams)
        {
            try
            {
                // The raw adapter data from INet is mapped to API objects; failures in either step
                // are wrapped the same way as for the IP list.
                return LANAdapterMapper.mapToAPIObject(INet.retrieveLANAdapter());
            }
            catch (Exception e)
            {
                throw new LifecycleDelegateException("Unable to retrieve LAN Adapter Information", e);
            }
        }

        public void getLANAdapter(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            AsyncCallbackTask asyncTask = new GetLANAdapterTask(listener, reqParams);
            asyncTask.execute();
        }

        public void handleEvent(Siemens.OptiClient.RemoteControlObjects.Event evt)
        {
            // Events that arrive while no listener is stored are dropped silently, including
            // unknown ones, which are then not logged either.
            if (listener != null)
            {
                // Types are tested one after another and the first match returns, so each event
                // produces at most one listener call; a new event type needs its own branch above
                // the final warning.
                LifecycleStatusChangedEvent lifecycleStatusChangedEvent = (object)evt as LifecycleStatusChangedEvent;
                if (lifecycleStatusChangedEvent != null)
                {
                    // Lifecycle status events use the ODC mapping, while onConnectionStateChanged
                    // uses the IPC mapping, yet both reach the same listener method.
                    ConnectionStatus connectionStatus = ConnectionStatusMapper.getInstance().mapODCToAPIStatus(lifecycleStatusChangedEvent.getLifecycleStatus());
                    listener.onConnectionStatusChanged(connectionStatus);
                    return;
                }

                OnComponentInfoChangedEvent onComponentInfoChangedEvent = evt as OnComponentInfoChangedEvent;
                if (onComponentInfoChangedEvent != null)
                {
                    listener.onComponentInfoChanged(ComponentInfoMapper.mapToAPIObject(onComponentInfoChangedEvent.infos));
                    return;
                }

                OnIndicatorChangedEvent onIndicatorChangedEvent = evt as OnIndicatorChangedEvent;
                if (onIndicatorChangedEvent != null)
                {
                    listener.onIndicatorChanged(IndicatorInfoMapper.mapToAPIObject(onIndicatorChangedEvent.indicators));
                    return;
                }

                OnClientsConnectedChangedEvent onClientsConnectedChangedEvent = evt as OnClientsConnectedChangedEvent;
                if (onClientsConnectedChangedEvent != null)
                {
                    listener.onClientsConnectedChanged(onClientsConnectedChangedEvent.count);
                    return;
                }

                OnLimitedModeStateChangedEvent onLimitedModeStateChangedEvent = evt as OnLimitedModeStateChangedEvent;
                if (onLimitedModeStateChangedEvent != null)
                {
                    listener.onLimitedModeStatusChanged(onLimitedModeStateChangedEvent.limitedmode);
                    return;
                }


                OnAuthenticationAddressChangedEvent onAuthenticationAddressChangedEvent = evt as OnAuthenticationAddressChangedEvent;
                if (onAuthenticationAddressChangedEvent != null)
                {
                    // Builds the same address object that getWebClientAddress returns, from the
                    // event's url and authId.
                    WebClientAddressInfo webClientAddress = new WebClientAddressInfo(
                        onAuthenticationAddressChangedEvent.url,
                        onAuthenticationAddressChangedEvent.authId);
                    listener.onAuthenticationAddressChanged(webClientAddress);
                    return;
                }

                // Reached only when no branch matched, so an event type with no branch is logged
                // and not forwarded.
                log.warning("Received unknown Event: " + evt.ToString());
            }
        }

        public void onIPAddressListChanged(string[] ipAddressList)
        {
            // The list from the observer is passed through unchanged.
            if (listener != null)
            {
                listener.onIPAddressListChanged(ipAddressList);
            }
        }

        protected override Type getEventGroupType()
        {
            // Returns the same event group type that addLifecycleEventListener subscribes to.
            return typeof(Siemens.OptiClient.RemoteControlObjects.LifecycleEvent);
        }

        public void onConnectionStateChanged(ConnectionState connectionState)
        {
            if (listener != null)
            {
                // A connection-state change becomes a connection status call on the listener, the
                // same call made for lifecycle status events.
                ConnectionStatus connectionStatus = ConnectionStatusMapper.getInstance().mapIPCToAPIStatus(connectionState);
                listener.onConnectionStatusChanged(connectionStatus);
            }
        }

        /// <summary>
        /// Shared by most request methods: with a listener the reply goes to a
        /// LifecycleCallbackHandler, without one the caller gets a handle to await.
        /// </summary>
        private RequestHandle sendLifecycleRequest(Siemens.OptiClient.RemoteControlObjects.Request req, LifecycleCallbackListener listener, RequestParams reqParams)
        {
            if (listener != null)
            {
                return sendRequest(req, new LifecycleCallbackHandler(listener), reqParams);
            }
            else
            {
                return sendRequest(req, reqParams);
            }
        }

        private void sendStopODCAndWait(bool stopIpcEndpoint, RequestParams reqParams)
        {
            // With false no request is sent at all, so stop(false) only disconnects.
            if (stopIpcEndpoint)
            {
                try
                {
                    var requestHandle = sendLifecycleRequest(new StopOdcRequest(), null, reqParams);
                    requestHandle.awaitReply();
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed so that the caller's disconnect still
                    // takes place.
                    log.warning("Received exception when trying to send StopRequest to ODC: {0}", e);
                }
            }
        }

        private void closeIPCConnection()
        {
            // Same null guards as in start; a missing handler or connection means there is nothing
            // to disconnect, and no error is raised.
            ConnectionHandler handler = ConnectionHandlerFactory.getInstance();
            if (handler != null)
            {
                Connection connection = handler.getConnection();
                if (connection != null)
                {
                    connection.disconnect();
                }
            }
        }

        public LimitedModeStatus GetLimitedModeServiceStatusTask()
        {
            return GetLimitedModeServiceStatusTask((RequestParams)null);
        }

        public LimitedModeStatus GetLimitedModeServiceStatusTask(RequestParams reqParams)
        {
            RequestHandle requestHandle = GetLimitedModeServiceStatusTaskAsync(null, reqParams);
            GetLimitedModeServiceStatusReply reply = (GetLimitedModeServiceStatusReply)(object)requestHandle.awaitReply();
            // A connected reply maps to AVAILABLE and anything else to UNAVAILABLE, for example
            // connected false gives UNAVAILABLE.
            return reply.connected ? LimitedModeStatus.AVAILABLE : LimitedModeStatus.UNAVAILABLE;
        }

        public void GetLimitedModeServiceStatusTask(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            GetLimitedModeServiceStatusTaskAsync(listener, reqParams);
        }

        private RequestHandle GetLimitedModeServiceStatusTaskAsync(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            GetLimitedModeServiceStatusRequest req = new GetLimitedModeServiceStatusRequest();

            if (listener != null)
            {
                // Uses the GetLimitedModeServiceStatus wrapper, not LifecycleCallbackHandler, so
                // the listener is driven by that wrapper's handling of the reply.
                CallbackListener callback = new GetLimitedModeServiceStatus(listener);
                return sendRequest(req, callback, reqParams);
            }
            else
            {
                return sendRequest(req, reqParams);
            }
        }

        public WebClientAddressInfo getWebClientAddress()
        {
            return getWebClientAddress((RequestParams)null);
        }
        public WebClientAddressInfo getWebClientAddress(RequestParams reqParams)
        {
            GetWebClientAddressReply reply = (GetWebClientAddressReply)(object)getWebClientAddressAsync(null, reqParams).awaitReply();
            // Copies url and authId from the reply into the API object.
            return new WebClientAddressInfo(reply.url, reply.authId);
        }

        /// <summary>
        /// Public, unlike the other request helpers, and returns the handle, so a caller can await
        /// it or leave the reply to the callback wrapper.
        /// </summary>
        public RequestHandle getWebClientAddressAsync(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            GetWebClientAddressRequest req = new GetWebClientAddressRequest();

            if (listener != null)
            {
                CallbackListener callback = new GetWebClientAddress(listener);
                return sendRequest(req, callback, reqParams);
            }
            else
            {
                return sendRequest(req, reqParams);
            }
        }

        public WebClientAddressInfo getWebClientAddress(LifecycleCallbackListener listener, RequestParams reqParams)
        {
            // Sends the request with the listener and then still awaits the reply, so the call
            // blocks; the listener is passed to the GetWebClientAddress wrapper and the result is
            // also returned to the caller.
            GetWebClientAddressReply reply = (GetWebClientAddressReply)(object)getWebClientAddressAsync(listener, reqParams).awaitReply();
            return new WebClientAddressInfo(reply.url, reply.authId);
        }
    }
}

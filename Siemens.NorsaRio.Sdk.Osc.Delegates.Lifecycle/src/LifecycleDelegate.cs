using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    /// <summary>
    /// Most operations come in three forms: a parameterless form, a form taking RequestParams, and
    /// a form taking a LifecycleCallbackListener plus RequestParams. Of these, the listener form
    /// returns its result through the listener, not as a return value.
    /// </summary>
    public interface LifecycleDelegate
    {
        /// <summary>
        /// Try to connect to OSC and if Core is not running, OSC Client will initiate to run core with
        /// Preferences.CS_SPEECH_SHELL_LAUNCH_CMD in Preferences file
        /// </summary>
        void start();

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(RequestParams reqParams);

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(bool startIpcEndpoint);

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(bool startIpcEndpoint, RequestParams reqParams);

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(bool startIpcEndpoint, LifecycleCallbackListener listener,
                RequestParams reqParams);

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(String ipcEndpoint);

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(String ipcEndpoint,RequestParams reqParams);

        /// <summary>
        /// Overloaded method of start()
        /// </summary>
        void start(String ipcEndpoint,
            LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Starts a separate IPC endpoint on Core side. The port number is specified by you Ipcendpoint
        /// </summary>
        void startIPCEndpoint(String ipcEndpoint);

        /// <summary>
        /// Overloaded method of startIPCEndpoint()
        /// </summary>
        void startIPCEndpoint(String ipcEndpoint, RequestParams reqParams);

        /// <summary>
        /// Overloaded method of startIPCEndpoint()
        /// </summary>
        void startIPCEndpoint(String ipcEndpoint, LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
		/// OSC channel can be closed from the client side.
		/// OSC core can be shutdown if specified during client registration.
		/// </summary>
        void stop();

        /// <summary>
        /// Overloaded method of stop()
        /// </summary>
        void stop(RequestParams reqParams);

        /// <summary>
        /// Overloaded method of stop()
        /// </summary>
        void stop(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Overloaded method of stop()
        /// </summary>
        void stop(bool stopIpcEndpoint);

        /// <summary>
        /// Overloaded method of stop()
        /// </summary>
        void stop(bool stopIpcEndpoint, RequestParams reqParams);

        /// <summary>
        /// Overloaded method of stop()
        /// </summary>
        void stop(bool stopIpcEndpoint, LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Stops a separate IPC endpoint on Core side.
        /// </summary>
        void stopIPCEndpoint();

        /// <summary>
        /// Overloaded method of stopIPCEndpoint()
        /// </summary>
        void stopIPCEndpoint(RequestParams reqParams);

        /// <summary>
        /// Overloaded method of stopIPCEndpoint()
        /// </summary>
        void stopIPCEndpoint(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Return the connection status, synchronized call
        /// </summary>
        ConnectionStatus getConnectionStatus();

        /// <summary>
        /// Overloaded method of getConnectionStatus()
        /// </summary>
        ConnectionStatus getConnectionStatus(RequestParams reqParams);

        /// <summary>
        /// Return the connection status, asynchronized call
        /// </summary>
        void getConnectionStatus(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Return the process status, synchronized call
        /// </summary>
        ProcessStatus getProcessStatus();

        /// <summary>
        /// Overloaded method of getProcessStatus()
        /// </summary>
        ProcessStatus getProcessStatus(RequestParams reqParams);

        /// <summary>
        /// Return the process status, asynchronized call
        /// </summary>
        void getProcessStatus(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all component statuses, synchronized call
        /// </summary>
        ComponentInfo[] getComponentInfo();

        /// <summary>
        /// Overloaded method of getComponentInfo()
        /// </summary>
        ComponentInfo[] getComponentInfo(RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all component statuses, asynchronized call
        /// </summary>
        void getComponentInfo(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all indicator statuses, synchronized call
        /// </summary>
        IndicatorInfo[] getIndicatorInfo();

        /// <summary>
        /// Overloaded method of getIndicatorInfo()
        /// </summary>
        IndicatorInfo[] getIndicatorInfo(RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all indicator statuses, asynchronized call
        /// </summary>
        void getIndicatorInfo(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all ip addresses
        /// </summary>
        string[] getIPAddressList();

        /// <summary>
        /// Overloaded method of getIPAddressList()
        /// </summary>
        string[] getIPAddressList(RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all ip addresses
        /// </summary>
        void getIPAddressList(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all lan adapters
        /// </summary>
        LANAdapter[] getLANAdapter();

        /// <summary>
        /// Overloaded method of getLANAdapter()
        /// </summary>
        LANAdapter[] getLANAdapter(RequestParams reqParams);

        /// <summary>
        /// Return an array that contains all lan adapters
        /// </summary>
        void getLANAdapter(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Return the number of OSC clients connected
        /// </summary>
        int getClientsConnected();

        /// <summary>
        /// Overloaded method of getClientsConnected()
        /// </summary>
        int getClientsConnected(RequestParams reqParams);

        /// <summary>
        /// Return the number of OSC clients connected
        /// </summary>
        void getClientsConnected(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Display message window asynchronized call, no user response expected
        /// </summary>
        void showMessageWindow(UserInfo info);

        /// <summary>
        /// Overloaded method of showMessageWindow()
        /// </summary>
        void showMessageWindow(UserInfo info, RequestParams reqParams);

        /// <summary>
        /// Overloaded method of showMessageWindow()
        /// </summary>
        void showMessageWindow(UserInfo info,
            LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        ///  SWUpdate info synchronized call
        /// </summary>
        SWUpdateInfo getSWUpdateInfo();

        /// <summary>
        /// Overloaded method of getSWUpdateInfo()
        /// </summary>
        SWUpdateInfo getSWUpdateInfo(RequestParams reqParams);

        /// <summary>
        /// SWUpdate info asynchronized call
        /// </summary>
        void getSWUpdateInfo(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Add LifecycleEventListener.
        /// </summary>
        void addLifecycleEventListener(LifecycleEventListener listener);

        /// <summary>
        /// Remove LifecycleEventListener.
        /// </summary>
        void removeLifecycleEventListener(LifecycleEventListener listener);

        /// <summary>
        /// Limited-mode status, following the same three overload pattern; the listener form
        /// reports through onGetLimitedModeServiceStatus.
        /// </summary>
        LimitedModeStatus GetLimitedModeServiceStatusTask();

        LimitedModeStatus GetLimitedModeServiceStatusTask(RequestParams reqParams);

        void GetLimitedModeServiceStatusTask(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Synchronous query for the web-client address and its token.
        /// </summary>
        WebClientAddressInfo getWebClientAddress();

        /// <summary>
        /// Unlike the other listener overloads, this one takes a listener and also returns a value.
        /// </summary>
        WebClientAddressInfo getWebClientAddress(LifecycleCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Asynchronous form that returns a RequestHandle for the pending request; the result
        /// arrives through onGetWebClientAddress.
        /// </summary>
        RequestHandle getWebClientAddressAsync(LifecycleCallbackListener listener, RequestParams reqParams);
    }
}

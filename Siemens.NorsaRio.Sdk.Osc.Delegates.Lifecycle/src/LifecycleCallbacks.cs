/*
 * Defines the callbacks that carry results of asynchronous lifecycle requests, together with an
 * adapter that does nothing by default. Each listener-taking overload in LifecycleDelegate has a
 * counterpart here that receives an ExecutionResult, the payload that the synchronous overload
 * would return (if any), and a context object. A client either implements
 * LifecycleCallbackListener in full or subclasses LifecycleCallbackAdapter and overrides only the
 * replies it cares about. Any callback left unoverridden in the adapter ignores its reply.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public interface LifecycleCallbackListener : CommonCallbackListener
    {
        /// <summary>
        /// Callback method for start.
        /// </summary>
        void onStart(ExecutionResult result, object context);

        /// <summary>
        /// Callback method for stop.
        /// </summary>
        void onStop(ExecutionResult result, object context);

        /// <summary>
        /// Callback method for connection status poll request
        /// </summary>
        void onGetConnectionStatus(ExecutionResult result,
            ConnectionStatus status, object context);

        /// <summary>
        /// Callback method for process status poll request
        /// </summary>
        void onGetProcessStatus(ExecutionResult result,
            ProcessStatus status, object context);

        /// <summary>
        /// Callback method for indicator poll request
        /// </summary>
        void onGetIndicatorInfo(ExecutionResult result,
                IndicatorInfo[] indicators, object context);

        /// <summary>
        /// Callback method for component poll request callback method
        /// </summary>
        void onGetComponentInfo(ExecutionResult result,
            ComponentInfo[] infos, object context);

        /// <summary>
        /// Callback method for display message window.
        /// </summary>
        void onShowMessageWindow(ExecutionResult result, object context);

        /// <summary>
        /// Callback method for getting the update mode. getSWUpdateInfo
        /// callback method
        /// </summary>
        void onGetSWUpdateInfo(ExecutionResult result,
            SWUpdateInfo updateInfo, object context);

        /// <summary>
        /// Counterpart of the asynchronous getIPAddressList overload; addresses arrive as plain
        /// strings, whereas onGetLANAdapter carries full LANAdapter objects that group addresses
        /// per adapter.
        /// </summary>
        void onGetIPAddressList(ExecutionResult result,
                string[] ipAddressList, object context);

        void onGetLANAdapter(ExecutionResult result,
            LANAdapter[] adapters, object context);

        /// <summary>
        /// count is a plain int, the same type used by getClientsConnected and by the
        /// onClientsConnectedChanged event.
        /// </summary>
        void onGetClientsConnected(ExecutionResult result,
                int count, object context);

        /// <summary>
        /// Carries only the result and context; starting an endpoint returns no payload.
        /// </summary>
        void onStartIPCEndpoint(ExecutionResult result,
                object context);

        /// <summary>
        /// Like onStartIPCEndpoint, there is no payload beyond the result and context.
        /// </summary>
        void onStopIPCEndpoint(ExecutionResult result,
                object context);

        /// <summary>
        /// status holds only two distinct underlying values, because several LimitedModeStatus
        /// names are aliases of each other.
        /// </summary>
        void onGetLimitedModeServiceStatus(ExecutionResult result, LimitedModeStatus status, object context);

        /// <summary>
        /// Counterpart of the listener-taking getWebClientAddress overloads; addressinfo holds the
        /// address and the authentication token.
        /// </summary>
        void onGetWebClientAddress(ExecutionResult result, WebClientAddressInfo addressinfo, object context);
	}

    /// <summary>
    /// Default adapter for lifecycle callback listener.
    /// </summary>
    public class LifecycleCallbackAdapter : LifecycleCallbackListener
    {
        /// <summary>
        /// Every method here has an empty virtual body, so a subclass overrides only the callbacks
        /// it needs.
        /// </summary>
        public virtual void onStart(ExecutionResult result, object context)
        {
        }

        public virtual void onStop(ExecutionResult result, object context)
        {
        }

        public virtual void onGetConnectionStatus(ExecutionResult result,
            ConnectionStatus status, object context)
        {
        }

        public virtual void onGetProcessStatus(ExecutionResult result,
            ProcessStatus status, object context)
        {
        }

        public virtual void onGetComponentInfo(ExecutionResult result,
            ComponentInfo[] infos, object context)
        {
        }

        public virtual void onGetIndicatorInfo(ExecutionResult result,
            IndicatorInfo[] indicators, object context)
        {
        }

        public virtual void onShowMessageWindow(ExecutionResult result,
            object context)
        {
        }

        public virtual void onGetSWUpdateInfo(ExecutionResult result,
            SWUpdateInfo updateInfo, object context)
        {
        }
        public virtual void onGetIPAddressList(ExecutionResult result,
            string[] ipAddressList, object context)
        {
        }

        public virtual void onGetLANAdapter(ExecutionResult result,
            LANAdapter[] adapters, object context)
        {
        }

        public virtual void onGetClientsConnected(ExecutionResult result,
            int count, object context)
        {
        }

        public virtual void onStartIPCEndpoint(ExecutionResult result,
        object context)
        {
        }

        public virtual void onStopIPCEndpoint(ExecutionResult result,
            object context)
        {
        }

        public virtual void onGetLimitedModeServiceStatus(ExecutionResult result, LimitedModeStatus status, object context)
        {
        }

        public virtual void onGetWebClientAddress(ExecutionResult result, WebClientAddressInfo addressinfo, object context)
        {
        }

        /// <summary>
        /// onFault is not declared among LifecycleCallbackListener's own members; here it also has
        /// an empty body, so the exception is ignored unless this method is overridden.
        /// </summary>
        public virtual void onFault(System.Exception exception, object context)
        {
        }
    }
}

/*
 * Declares a handle for one request, carrying its listener, timeout and parameters, the request
 * itself and the reply, fault and result that come back. A caller can wait for the reply through
 * awaitReply or have it delivered to the listener.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Request
{
    public interface RequestHandle
    {
        void setCallbackListener(CallbackListener listener);
        CallbackListener getCallbackListener();
        /// <summary>
        /// Held on the handle separately from the timeout in RequestParams, and the interface does
        /// not say which one applies.
        /// </summary>
        void setTimeout(int timeout);
        int getTimeout();
        bool isTimedOut();

        void setRequestParams(RequestParams reqParams);
        RequestParams getRequestParams();

        void setRequest(global::Siemens.OptiClient.RemoteControlObjects.Request request);
        void setReply(Reply reply);
        Reply getReply();
        Exception getFault();
        int getResult();

        Reply awaitReply();
        void invokeCallbackListener();
        void startTimeoutObserver();
    }
}

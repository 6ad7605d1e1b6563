/*
 * Per-request record with accessors for its callback, timeout, parameters, request, reply, result
 * code and fault, plus operations to await the reply, invoke the callback listener and start a
 * timeout observer.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Request
{
    public interface RequestHandle
    {
        void setCallbackListener(CallbackListener listener);
        CallbackListener getCallbackListener();

        void setTimeout(int timeout);
        int getTimeout();
        Boolean isTimedOut();

        void setRequestParams(RequestParams reqParams);
        RequestParams getRequestParams();

        void setRequest(Siemens.OptiClient.RemoteControlObjects.Request request);
        void setReply(Reply reply);
        Reply getReply();

        int getResult();
        Exception getFault();

        Reply awaitReply();
        void invokeCallbackListener();
        void startTimeoutObserver();
    }
}

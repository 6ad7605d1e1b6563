/*
 * Request-sending contract with a settable reply timeout; sendRequest takes the Request, callback
 * and parameters and returns a RequestHandle.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc
{
    public interface RequestReplyManager
    {
        void setReplyTimeout(int replyTimeout);
        int getReplyTimeout();

        RequestHandle sendRequest(Siemens.OptiClient.RemoteControlObjects.Request request,
            CallbackListener listener, RequestParams reqParams);
    }
}

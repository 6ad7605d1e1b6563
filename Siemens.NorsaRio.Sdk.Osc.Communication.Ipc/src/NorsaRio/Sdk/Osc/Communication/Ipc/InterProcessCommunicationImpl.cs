/*
 * Sends a request to the remote side by forwarding it to the shared RequestReplyManager, which
 * assigns the correlation ID, tracks the reply and returns the handle.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc
{
    using Request = Siemens.OptiClient.RemoteControlObjects.Request;

    public class InterProcessCommunicationImpl : InterProcessCommunication
    {
        public InterProcessCommunicationImpl() { }

        public RequestHandle sendRequest(Request request, CallbackListener listener, RequestParams reqParams)
        {
            return RequestReplyManagerFactory.getInstance().sendRequest(request, listener, reqParams);
        }

    }
}

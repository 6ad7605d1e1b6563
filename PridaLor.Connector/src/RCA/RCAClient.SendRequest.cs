using System;

using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.OptiClient.RemoteControlObjects;

namespace PridaLor.Connector.RCA
{
    /// <summary>
    /// <para>Request sending of the Remote Control Agent accessor class.</para>
    /// </summary>
    internal partial class RCAClient
    {
        /// <summary>
        /// Sends one request over the pipe and waits for its reply; the reply listener also gets
        /// it. A timeout of 0 keeps the reply timeout set in StartPipe. A failed send, a timeout,
        /// an error reply or a reply of another type all give null, so every request method falls
        /// back to its default.
        /// </summary>
        private TReply SendRequest<TRequest, TReply>(TRequest request, int timeout = 0)
            where TRequest : Request
            where TReply : Reply
        {
            try
            {
                RequestHandle handle = InterProcessCommunicationFactory.getInstance().sendRequest(request, listener, new RequestParams(timeout));
                Reply reply = handle.awaitReply();

                TReply result = reply as TReply;
                if (result == null)
                    log.warning("no {0} received for {1}, got {2}", typeof(TReply).Name, typeof(TRequest).Name, reply == null ? "null" : reply.GetType().Name);
                return result;
            }
            catch (Exception e)
            {
                log.error("{0} failed: {1}", typeof(TRequest).Name, e.Message);
                return null;
            }
        }
    }
}

/*
 * Receives a request's outcome, either a reply or an exception, each with the caller-supplied
 * context object.
 */
using Siemens.OptiClient.RemoteControlObjects;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Request
{
    public interface CallbackListener
    {
        void onReply(Reply reply, object context);

        void onFault(Exception exception, object context);
    }
}

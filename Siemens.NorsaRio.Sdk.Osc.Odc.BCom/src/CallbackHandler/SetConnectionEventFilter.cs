/*
 * Handles the reply to an asynchronous set-filter request. A SetConnectionEventFilterReply passes
 * the execution result and caller context to the listener's onSetConnectionEventFilter. Any other
 * reply type is only logged as a warning.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using System;
using SOR = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.BCom.CallbackHandler
{
    public sealed class SetConnectionEventFilter: AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public SetConnectionEventFilter(BComCallbackListener listener): base(listener)
        {

        }

        public sealed override void onResult(ExecutionResult result, SOR.Reply reply, Object context)
        {
            // The base field is cast back to the listener type that the constructor accepted.
            var list = (BComCallbackListener)listener;

            if (reply is SOR.SetConnectionEventFilterReply)
            {
                list.onSetConnectionEventFilter(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }
            // The reference is dropped after the reply is handled, whether or not it matched.
            listener = null;
        }
    }
}

/*
 * Completes a set-presence-for-user-event-filter request. When the reply arrives, onResult passes
 * the execution result, the filter id carried by the reply and the caller's context to the
 * presence listener. It then drops its listener reference, so the handler serves a single reply.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SetPresenceForUserEventFilter : AbstractCallbackHandler
    {
        public SetPresenceForUserEventFilter(PresenceCallbackListener listener) : base(listener)
        {
        }

        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            PresenceCallbackListener presenceCallbackListener = (PresenceCallbackListener)listener;
            if (reply is SetPresenceForUserEventFilterReply) {
                // Only this reply type carries filterId; any other reply is logged and not
                // forwarded.
                SetPresenceForUserEventFilterReply reply2 = (SetPresenceForUserEventFilterReply)reply;
                presenceCallbackListener.onSetPresenceForUserEventFilter(result, reply2.filterId, context);
            }
            else {
                log.warning("Received unknown Reply: " + reply.ToString());
            }
            listener = null;
        }

        static LogDispatcher log = LogDispatcher.Instance;
    }
}

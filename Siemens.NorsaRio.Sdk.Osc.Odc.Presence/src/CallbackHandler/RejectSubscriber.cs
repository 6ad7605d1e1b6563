/*
 * Forwards the result of a reject-subscriber request and the caller's context to the presence
 * listener when the reply is a RejectSubscriberReply; any other reply is logged as unknown, and
 * the listener reference is released at the end.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class RejectSubscriber : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public RejectSubscriber(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is RejectSubscriberReply)
            {
                // Only the reply's type is checked; no reply field is passed on.
                localListener.onRejectSubscriber(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so a second matching reply would find a null listener.
            listener = null;
        }
    }
}

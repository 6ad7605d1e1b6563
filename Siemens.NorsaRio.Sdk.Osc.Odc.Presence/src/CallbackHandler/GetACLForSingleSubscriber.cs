/*
 * Accepts the reply to a get-ACL-for-single-subscriber request, checks its type against
 * GetACLForSingleSubscriberReply, logs any other type as unknown, and finally releases the
 * listener reference held by the base handler.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetACLForSingleSubscriber : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetACLForSingleSubscriber(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetACLForSingleSubscriberReply)
            {
            }
            else
            {
                // The is test is false for null, so a missing reply takes this warning branch.
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Runs after either branch; the handler keeps no listener afterwards.
            listener = null;
        }
    }
}

/*
 * Takes the reply to a get-ACL-for-user request, tests it against GetACLForUserReply, writes a
 * warning for any other reply, and drops the listener reference so the handler retains nothing
 * after one result.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetACLForUser : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetACLForUser(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetACLForUserReply)
            {
            }
            else
            {
                // The reply is appended by string concatenation, which uses its ToString, so the
                // log shows what arrived.
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths; the handler serves a single result.
            listener = null;
        }
    }
}

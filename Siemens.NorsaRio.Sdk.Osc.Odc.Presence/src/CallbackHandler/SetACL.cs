/*
 * Receives the reply to a set-ACL request, checks that it is a SetACLReply, logs a warning with
 * the reply's text for any other type, and then releases its listener reference.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SetACL : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public SetACL(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is SetACLReply)
            {
            }
            else
            {
                // The is test is false for null, so a missing reply is logged here.
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Runs after both branches; the handler serves one result.
            listener = null;
        }
    }
}

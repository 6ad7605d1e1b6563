/*
 * Receives the reply to a delete-ACL request, checks that it is a DeleteACLReply, logs a warning
 * with the reply's text for any other type, and then releases its listener reference.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class DeleteACL : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public DeleteACL(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is DeleteACLReply)
            {
            }
            else
            {
                // String concatenation turns a null reply into an empty suffix, so a null reply
                // logs just the prefix.
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Runs after both branches, so the handler keeps no listener after its one result.
            listener = null;
        }
    }
}

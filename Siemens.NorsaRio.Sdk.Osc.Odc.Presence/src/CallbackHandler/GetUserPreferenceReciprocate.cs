/*
 * Reads the reciprocate preference from a GetUserPreferenceReciprocateReply and forwards it
 * unmapped, together with the execution result and caller context, to the listener's
 * onGetUserPreferenceReciprocate. Replies of other types are logged as unknown, and the listener
 * is released once the reply has been handled.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetUserPreferenceReciprocate : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetUserPreferenceReciprocate(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetUserPreferenceReciprocateReply)
            {
                var localReply = (GetUserPreferenceReciprocateReply)reply;
                // The field is handed over as read, with no conversion in between.
                localListener.onGetUserPreferenceReciprocate(result, localReply.reciprocate, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths; the handler serves one result.
            listener = null;
        }
    }
}

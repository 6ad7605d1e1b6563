/*
 * Reports completion of a delete-presence-for-user event filter request: a
 * DeletePresenceForUserEventFilterReply triggers the listener's matching callback with the result
 * and context, while any other reply is logged as unknown. The listener reference is cleared
 * afterwards.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class DeletePresenceForUserEventFilter : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public DeletePresenceForUserEventFilter(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            // Only the reply's type matters here; no field of the reply is read.
            if (reply is DeletePresenceForUserEventFilterReply)
            {
                localListener.onDeletePresenceForUserEventFilter(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so the handler holds no listener after its single result.
            listener = null;
        }
    }
}

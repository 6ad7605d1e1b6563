/*
 * Reports completion of a set-location request: a SetLocationReply triggers the listener's
 * onSetLocation with the execution result and context, while any other reply is logged as unknown.
 * The listener reference is released afterwards.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SetLocation : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public SetLocation(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is SetLocationReply)
            {
                // The reply carries nothing the listener needs beyond its type, so only the result
                // and context go on.
                localListener.onSetLocation(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so the handler holds no listener after its one result.
            listener = null;
        }
    }
}

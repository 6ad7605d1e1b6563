/*
 * Reports the outcome of a request to show the status text window: a ShowStatusTextWindowReply
 * triggers the listener's onShowStatusTextWindow with the execution result and context, while
 * other replies are logged as unknown. The listener reference is cleared afterwards.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class ShowStatusTextWindow : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public ShowStatusTextWindow(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is ShowStatusTextWindowReply)
            {
                // The reply contributes only its type; result and context pass through untouched.
                localListener.onShowStatusTextWindow(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so the handler keeps no listener after this result.
            listener = null;
        }
    }
}

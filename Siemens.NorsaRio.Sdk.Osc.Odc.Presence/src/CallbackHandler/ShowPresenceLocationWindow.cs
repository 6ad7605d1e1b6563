/*
 * Reports the outcome of a request to show the presence location window: a
 * ShowPresenceLocationWindowReply triggers the listener's onShowPresenceLocationWindow with the
 * execution result and context, and any other reply is logged as unknown. The listener is released
 * once the reply has been handled.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class ShowPresenceLocationWindow : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public ShowPresenceLocationWindow(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is ShowPresenceLocationWindowReply)
            {
                // Only the reply's type is checked; the result and context are forwarded as
                // received.
                localListener.onShowPresenceLocationWindow(result, context);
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

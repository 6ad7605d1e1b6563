/*
 * Forwards the result of an accept-subscriber request to the presence listener when the reply is
 * an AcceptSubscriberReply, logs a warning for any other reply, and then drops its listener
 * reference.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class AcceptSubscriber : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public AcceptSubscriber(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is AcceptSubscriberReply)
            {
                localListener.onAcceptSubscriber(result, context);
            }
            else
            {
                // A null reply fails the type test above and lands here as well.
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // After this the handler is spent: a second matching reply would reach the listener
            // call through a null reference.
            listener = null;
        }
    }
}

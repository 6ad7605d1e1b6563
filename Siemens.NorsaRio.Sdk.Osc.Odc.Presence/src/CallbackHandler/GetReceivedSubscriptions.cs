/*
 * Turns the subscriptions listed in a GetReceivedSubscriptionsReply into API subscriptions tagged
 * with the RECEIVED direction and delivers them to the listener. It follows the same steps as the
 * transmitted-subscriptions handler, differing in reply type, direction flag and callback. Other
 * replies are logged and the listener is released.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetReceivedSubscriptions : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetReceivedSubscriptions(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetReceivedSubscriptionsReply)
            {
                var localReply = (GetReceivedSubscriptionsReply)reply;
                // The direction is fixed by this handler, not read from the reply, so every
                // subscription mapped here is tagged RECEIVED.
                var localSubscription = SubscriptionMapper.getInstance().mapToAPISubscription(localReply.subscriptions, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.Subscription.Direction.RECEIVED);
                localListener.onGetReceivedSubscriptions(result, localSubscription, context);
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

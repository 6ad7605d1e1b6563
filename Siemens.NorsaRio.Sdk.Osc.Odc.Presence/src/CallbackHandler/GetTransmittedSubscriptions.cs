/*
 * Turns the subscriptions in a GetTransmittedSubscriptionsReply into API subscriptions tagged with
 * the TRANSMITTED direction and hands them, with the execution result and context, to the
 * listener's onGetTransmittedSubscriptions. Other reply types are logged as unknown, and the
 * listener reference is dropped afterwards.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetTransmittedSubscriptions : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetTransmittedSubscriptions(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetTransmittedSubscriptionsReply)
            {
                var localReply = (GetTransmittedSubscriptionsReply)reply;
                // The direction comes from this handler, not the reply, so the same
                // SubscriptionMapper serves both received and transmitted lists and only this
                // argument tells them apart.
                var localSubscription = SubscriptionMapper.getInstance().mapToAPISubscription(localReply.subscriptions, Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.Subscription.Direction.TRANSMITTED);
                localListener.onGetTransmittedSubscriptions(result, localSubscription, context);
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

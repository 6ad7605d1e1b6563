/*
 * Converts the subscription preference in a GetUserPreferenceSubscriptionReply into its API form
 * through the SubscriptionPreferenceMapper singleton and delivers it, with the result and context,
 * to the listener's onGetUserPreferenceSubscription. Other reply types are logged as unknown, and
 * the listener reference is cleared afterwards.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetUserPreferenceSubscription : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetUserPreferenceSubscription(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetUserPreferenceSubscriptionReply)
            {
                var localReply = (GetUserPreferenceSubscriptionReply)reply;
                // Only the preference field is mapped; whatever the mapper returns reaches the
                // listener unchanged.
                var localSubscriptionPreference = SubscriptionPreferenceMapper.getInstance().mapToAPIPreference(localReply.preference);
                localListener.onGetUserPreferenceSubscription(result, localSubscriptionPreference, context);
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

/*
 * Handles the reply to subscribing several users at once. The list of subscribed presentities from
 * the reply goes to the listener's onSubscribe together with the result and context, and the
 * listener reference is then cleared.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SubscribeForMultipleUser : AbstractCallbackHandler
    {
        public SubscribeForMultipleUser(PresenceCallbackListener listener) : base(listener)
        {
		}

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            PresenceCallbackListener presenceCallbackListener = (PresenceCallbackListener)listener;
            if (reply is SubscribeForMultipleUserReply)
            {
                SubscribeForMultipleUserReply subscribeForMultipleUserReply = (SubscribeForMultipleUserReply)reply;
                // A null list is replaced by an empty array, so the listener never receives null
                // here; for example, a reply without subscribed presentities yields a zero-length
                // array.
                if (subscribeForMultipleUserReply.subscribedPresentities != null)
                {
                    presenceCallbackListener.onSubscribe(result, subscribeForMultipleUserReply.subscribedPresentities, context);
                }
                else
                {
                    presenceCallbackListener.onSubscribe(result, new string[0], context);
                }
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }
            listener = null;
        }
        static LogDispatcher log = LogDispatcher.Instance;
    }
}

/*
 * Reports the outcome of subscribing to one user's presence. A SubscribeForSingleUserReply calls
 * the listener's onSubscribe overload that takes only the result and context, with no list of
 * presentities, and other reply types are logged.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SubscribeForSingleUser : AbstractCallbackHandler
    {
        public SubscribeForSingleUser(PresenceCallbackListener listener) : base(listener)
        {
	
		}

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            PresenceCallbackListener presenceCallbackListener = (PresenceCallbackListener)listener;
            if (reply is SubscribeForSingleUserReply)
            {
                presenceCallbackListener.onSubscribe(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }
            // Done on every path, ending this handler's use of the listener.
            listener = null;
        }
        static LogDispatcher log = LogDispatcher.Instance;
    }
}

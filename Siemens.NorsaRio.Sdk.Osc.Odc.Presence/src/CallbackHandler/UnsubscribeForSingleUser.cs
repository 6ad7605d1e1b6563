/*
 * Handles the reply to removing the presence subscription for one user. It calls the listener's
 * onUnsubscribe with the result and context when the reply type matches and logs a warning
 * otherwise.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class UnsubscribeForSingleUser : AbstractCallbackHandler
    {
        public UnsubscribeForSingleUser(PresenceCallbackListener listener) : base(listener)
        {
	
		}

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            PresenceCallbackListener presenceCallbackListener = (PresenceCallbackListener)listener;
            // Only the reply's type is checked; none of its fields are read.
            if (reply is UnsubscribeForSingleUserReply)
            {
                presenceCallbackListener.onUnsubscribe(result, context);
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

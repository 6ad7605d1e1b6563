/*
 * Routes the reply to a set-presence-state request to the presence listener, passing only the
 * result and context, and clears the listener afterwards.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SetPresenceState : AbstractCallbackHandler
    {
        public SetPresenceState(PresenceCallbackListener listener) : base (listener)
        {
	
		}

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            // The cast runs before the type test, so the listener must be a
            // PresenceCallbackListener even when the reply is then rejected.
            PresenceCallbackListener presenceCallbackListener = (PresenceCallbackListener)listener;
            if (reply is SetPresenceStateReply)
            {
                presenceCallbackListener.onSetPresenceState(result, context);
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

/*
 * Handles the reply to a set-time-zone request: a SetTimeZoneReply triggers the listener's
 * onSetTimezone with the result and context, any other reply is only logged as a warning, and the
 * listener reference is cleared in either case.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class SetTimeZone : AbstractCallbackHandler
    {
        public SetTimeZone(PresenceCallbackListener listener) : base(listener)
        {
		}

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            PresenceCallbackListener presenceCallbackListener = (PresenceCallbackListener)listener;
            if (reply is SetTimeZoneReply)
            {
                presenceCallbackListener.onSetTimezone(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }
            listener = null;
        }
        /// <summary>
        /// One logger instance is shared by every SetTimeZone handler.
        /// </summary>
        static LogDispatcher log = LogDispatcher.Instance;
    }
}

/*
 * Receives the reply to a modify-presence-for-user event filter request, checks it against
 * ModifyPresenceForUserEventFilterReply, logs any other type as unknown, and then releases the
 * listener reference held by the base handler.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class ModifyPresenceForUserEventFilter : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public ModifyPresenceForUserEventFilter(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is ModifyPresenceForUserEventFilterReply)
            {
            }
            else
            {
                // A null reply fails the type test and is logged here with an empty suffix.
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Runs after either branch; the handler keeps no listener afterwards.
            listener = null;
        }
    }
}

/*
 * Reads maxCalls from a GetUserPreferenceMaxCallsReply and gives it, with the result and context,
 * straight to the listener without any mapping. Any other reply is logged as unknown, and the
 * listener reference is then released.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetUserPreferenceMaxCalls : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetUserPreferenceMaxCalls(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetUserPreferenceMaxCallsReply)
            {
                var localReply = (GetUserPreferenceMaxCallsReply)reply;
                // The value is passed on unchanged; no range check happens in this handler.
                localListener.onGetUserPreferenceMaxCalls(result, localReply.maxCalls, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so a later result would find no listener.
            listener = null;
        }
    }
}

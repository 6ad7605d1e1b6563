/*
 * Converts the status in a GetPresenceInfo2Reply into the API presence form via
 * UserPresenceInfo2Mapper and passes it, with the execution result and caller context, to the
 * listener's onGetPresenceInfo2. Replies of any other type are logged as unknown, and the listener
 * is released at the end.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetPresenceInfo2 : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetPresenceInfo2(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetPresenceInfo2Reply)
            {
                var localReply = (GetPresenceInfo2Reply)reply;
                // Uses UserPresenceInfo2Mapper rather than UserPresenceInfoMapper, so changing one
                // reply's mapping leaves the other untouched.
                var localInfo = UserPresenceInfo2Mapper.getInstance().mapToAPIInfo(localReply.status);
                localListener.onGetPresenceInfo2(result, localInfo, context);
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

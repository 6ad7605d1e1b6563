/*
 * Converts the presence status carried by a GetPresenceInfoReply into the API UserPresenceInfo
 * through UserPresenceInfoMapper and hands it, with the result and context, to the listener. Other
 * reply types are logged, and the listener is released at the end.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetPresenceInfo : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetPresenceInfo(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetPresenceInfoReply)
            {
                var localReply = (GetPresenceInfoReply)reply;
                // UserPresenceInfoMapper returns null when the status is null, so the listener can
                // receive null info here.
                var localInfo = UserPresenceInfoMapper.getInstance().mapToAPIInfo(localReply.status);
                localListener.onGetPresenceInfo(result, localInfo, context);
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

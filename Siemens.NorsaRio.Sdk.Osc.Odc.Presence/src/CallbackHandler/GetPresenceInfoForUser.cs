/*
 * Maps the userPresenceInfos collection from a GetPresenceInfoForUserReply into the API
 * representation with UserPresenceInfoForUserMapper and passes it to the listener's
 * onGetPresenceInfoForUser along with the execution result and context. Unmatched replies are
 * logged, and the listener is cleared afterwards.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetPresenceInfoForUser : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetPresenceInfoForUser(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetPresenceInfoForUserReply)
            {
                var localReply = (GetPresenceInfoForUserReply)reply;
                // The whole collection goes to the mapper in one call; this handler never looks at
                // individual entries.
                var info = UserPresenceInfoForUserMapper.getInstance().mapToAPIInfo(localReply.userPresenceInfos);
                localListener.onGetPresenceInfoForUser(result, info, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so the handler holds no listener after this result.
            listener = null;
        }
    }
}

/*
 * Handles the reply to a find-user-by-ONS request by mapping its users and passing them, with the
 * result and the caller's context, to the UserCallbackListener, then releasing it.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class FindUserByONS : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public FindUserByONS(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener)this.listener;
            FindUserByONSReply findUserReply = reply as FindUserByONSReply;
            if (findUserReply != null)
            {
                // The listener gets an array here even when the users field is null, because the
                // mapper turns null into an empty array.
                listener.onFindUserByONS(result, UserMapper.mapToAPIObject(findUserReply.users), context);
            }
            else
            {
                // Other reply types are logged only.
                log.error("Received unknown Reply: " + reply.ToString());
            }

            this.listener = null;
        }
    }
}

/*
 * Hands the userId string from the reply to a get-own-user-id request straight to the
 * UserCallbackListener, with no mapping, then forgets the listener.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class GetOwnUserId : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public GetOwnUserId(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener)this.listener;
            GetOwnUserIdReply getOwnUserIdReply = reply as GetOwnUserIdReply;
            // A reply of another type skips the listener and is only written to the error log.
            if (getOwnUserIdReply != null)
            {
                listener.onGetOwnUserId(result, getOwnUserIdReply.userId, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }

            // Cleared on both paths, so the handler holds no reference to the listener once
            // onResult returns.
            this.listener = null;
        }
    }
}

/*
 * Turns the reply to a find-user-by-external-id request into a call on the UserCallbackListener
 * given at construction, passing the result, the mapped user and the caller's context unchanged.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class FindUserByExternalId : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public FindUserByExternalId(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener) this.listener;
            FindUserByExternalIdReply findUserReply = reply as FindUserByExternalIdReply;
            if (findUserReply != null)
            {
                // A reply whose user is null reaches the listener as a null user, since the mapper
                // returns null for it.
                listener.onFindUserByExternalId(result, UserMapper.mapToAPIObject(findUserReply.user), context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }

            // Cleared after the one delivery, so the handler keeps no reference to the listener.
            this.listener = null;
        }
    }
}

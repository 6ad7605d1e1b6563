/*
 * Delivers the reply to a find-by-external-system request to the UserCallbackListener as a
 * UserList, then drops the listener.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class FindUserByExternalSystem : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public FindUserByExternalSystem(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener) this.listener;
            FindUserByExternalSystemReply findUserReply = reply as FindUserByExternalSystemReply;
            if (findUserReply != null)
            {
                // The page data index, count and maxResult are copied from the reply as they are,
                // next to the mapped users; a null users array becomes an empty one in the mapper.
                UserList userList = new UserList(UserMapper.mapToAPIObject(findUserReply.users), findUserReply.index, findUserReply.count, findUserReply.maxResult);
                listener.onFindUserByExternalSystem(result, userList, context);
            }
            else
            {
                // Replies of any other type are logged and the listener is not called.
                log.error("Received unknown Reply: " + reply.ToString());
            }

            this.listener = null;
        }
    }
}

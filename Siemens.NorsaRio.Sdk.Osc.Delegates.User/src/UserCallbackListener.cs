/*
 * Declares the replies to the asynchronous UserDelegate overloads. Each method matches one query
 * and receives an ExecutionResult, that query's typed value and an opaque context object.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.User
{
    public interface UserCallbackListener : CommonCallbackListener
    {
        void onFindUserByONS(ExecutionResult result, User[] users, object context);

        /// <summary>
        /// The value here is a UserList page, which carries index, count and max result along with
        /// the users.
        /// </summary>
        void onFindUserByExternalSystem(ExecutionResult result, UserList userList, object context);

        void onFindUserByExternalId(ExecutionResult result, User user, object context);

        void onGetOwnUserId(ExecutionResult result, string userId, object context);

        void onGetWebRtcEnableScreenSharing(ExecutionResult result, bool webRtcEnableScreenSharing, object context);

        void onGetSurveyEnable(ExecutionResult result, bool surveyEnable, object context);

        void onGetIsUCV11(ExecutionResult result, bool isUCV11, object context);

        void onGetMakeCallFromSoftphone(ExecutionResult result, bool makeCallFromSoftphone, object context);
    }
}

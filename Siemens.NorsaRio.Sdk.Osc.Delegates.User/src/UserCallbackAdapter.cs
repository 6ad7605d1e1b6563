/*
 * Gives every listener method an empty virtual body. A caller of the asynchronous UserDelegate
 * overloads can subclass it and override only the replies it needs, and any reply that is not
 * overridden is dropped without notice.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.User
{
    /// <summary>
    /// It implements CommonCallbackListener as well as UserCallbackListener, so an instance can
    /// also serve where only the common listener is expected.
    /// </summary>
    public class UserCallbackAdapter : UserCallbackListener, CommonCallbackListener
    {
        public virtual void onFindUserByONS(ExecutionResult result, User[] users, object context)
        {
        }

        public virtual void onFindUserByExternalSystem(ExecutionResult result, UserList userList, object context)
        {
        }

        public virtual void onFindUserByExternalId(ExecutionResult result, User user, object context)
        {
        }

        public virtual void onGetOwnUserId(ExecutionResult result, string userId, object context)
        {
        }

        public virtual void onGetWebRtcEnableScreenSharing(ExecutionResult result, bool webRtcEnableScreenSharing, object context)
        {
        }

        public virtual void onGetSurveyEnable(ExecutionResult result, bool surveyEnable, object context)
        {
        }

        public virtual void onGetIsUCV11(ExecutionResult result, bool isUCV11, object context)
        {
        }

        public virtual void onGetMakeCallFromSoftphone(ExecutionResult result, bool makeCallFromSoftphone, object context)
        {
        }

        /// <summary>
        /// onFault takes an exception where the other methods take an ExecutionResult. Left empty,
        /// faults go unnoticed unless a subclass overrides it.
        /// </summary>
        public virtual void onFault(System.Exception exception, object context)
        {
        }
    }
}

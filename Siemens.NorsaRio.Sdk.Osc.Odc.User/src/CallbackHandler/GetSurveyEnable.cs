/*
 * Delivers the surveyEnableReply flag of the survey-enable reply to the UserCallbackListener along
 * with the result and the caller's context, and then clears the stored listener.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User.CallbackHandler
{
    internal sealed class GetSurveyEnable : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        public GetSurveyEnable(UserCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            UserCallbackListener listener = (UserCallbackListener)this.listener;
            GetSurveyEnableReply getSurveyEnableReply = reply as GetSurveyEnableReply;
            // A mismatched reply type is logged and not passed on.
            if (getSurveyEnableReply != null)
            {
                listener.onGetSurveyEnable(result, getSurveyEnableReply.surveyEnableReply, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply.ToString());
            }

            // Reached on both branches, so the listener reference is gone after a single onResult
            // call.
            this.listener = null;
        }
    }
}

/*
 * Delivers the deployment mode from a GetDeploymentModeReply to the presence listener: the reply's
 * remote-control deploymentMode is converted by the DeploymentModeMapper singleton into the API
 * form before the listener's callback runs. Replies of other types are logged as unknown, and the
 * listener is released afterwards.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Odc.Presence;
using Siemens.OptiClient.RemoteControlObjects;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetDeploymentMode : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetDeploymentMode(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            if (reply is GetDeploymentModeReply)
            {
                var localReply = (GetDeploymentModeReply)reply;
                // The mapped value goes straight to the listener together with the result and
                // context; this handler adds no check of its own.
                localListener.onGetDeploymentMode(result, DeploymentModeMapper.getInstance().mapToAPIInfo(localReply.deploymentMode), context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so a second result would find no listener.
            listener = null;
        }
    }
}

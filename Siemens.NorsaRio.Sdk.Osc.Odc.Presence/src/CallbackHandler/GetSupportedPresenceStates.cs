/*
 * Answers a supported-presence-states request from a GetDeploymentModeReply: the whole reply goes
 * to SupportedUserPresenceStatesMapper to obtain the states, and its remote-control deployment
 * mode is translated into the API DeploymentMode, after which both reach the listener in one
 * callback. Any other reply type is logged as unknown, and the listener is released at the end.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence.CallbackHandler
{
    public sealed class GetSupportedPresenceStates : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        public GetSupportedPresenceStates(PresenceCallbackListener listener) : base(listener)
        {
        }
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var localListener = (PresenceCallbackListener)listener;
            // Both the states and the deployment mode passed on below come from this one reply.
            if (reply is GetDeploymentModeReply)
            {
                var localReply = (GetDeploymentModeReply)reply;
                // The mapper receives the whole reply rather than a single field.
                var states = SupportedUserPresenceStatesMapper.getInstance().mapToSupportedStates(localReply);
                // Starts at UNKNOWN so that any mode other than the three tested below is reported
                // as UNKNOWN.
                Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.DeploymentMode deploymentMode = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.DeploymentMode.UNKNOWN;
                // The three tests compare against distinct values, so at most one assignment
                // happens: LSC becomes CORPORATE, NONCORPORATE stays NONCORPORATE, HYBRID becomes
                // MIXED. For example, a HYBRID reply fails the first two tests and leaves
                // deploymentMode as MIXED.
                if (localReply.deploymentMode == Siemens.OptiClient.RemoteControlObjects.DeploymentMode.LSC)
                {
                    deploymentMode = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.DeploymentMode.CORPORATE;
                }
                if (localReply.deploymentMode == Siemens.OptiClient.RemoteControlObjects.DeploymentMode.NONCORPORATE)
                {
                    deploymentMode = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.DeploymentMode.NONCORPORATE;
                }
                if (localReply.deploymentMode == Siemens.OptiClient.RemoteControlObjects.DeploymentMode.HYBRID)
                {
                    deploymentMode = Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.DeploymentMode.MIXED;
                }
                localListener.onGetSupportedPresenceStates(result, states, deploymentMode, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply, new object[0]);
            }
            // Cleared on both paths, so the handler keeps no listener after its one result.
            listener = null;
        }
    }
}

/*
 * Translates the remote-control DeploymentMode enum into the API DeploymentMode through one shared
 * instance. Inactive, Peer and Active map to the API values with the same names.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class DeploymentModeMapper
    {
        private DeploymentModeMapper() { }

        public static DeploymentModeMapper getInstance()
        {
            return INSTANCE;
        }

        public DeploymentMode mapToAPIInfo(OptiClient.RemoteControlObjects.DeploymentMode mode)
        {
            switch (mode)
            {
                case OptiClient.RemoteControlObjects.DeploymentMode.Inactive:
                    return DeploymentMode.Inactive;
                case OptiClient.RemoteControlObjects.DeploymentMode.Peer:
                    return DeploymentMode.Peer;
                case OptiClient.RemoteControlObjects.DeploymentMode.Active:
                    return DeploymentMode.Active;
                // Any other remote value is logged as an error and returned as Unknown rather than
                // throwing. This includes a number cast into the enum, so callers must be ready
                // for Unknown.
                default:
                    log.error("Received unknown Presence Deployment Mode");
                    return DeploymentMode.Unknown;
            }
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly DeploymentModeMapper INSTANCE = new DeploymentModeMapper();
    }
}

// Stands in for the desktop client ODC: the answers to the SDK's target requests (devices, device lists, preferred targets).
using System.Collections.Generic;
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The user's devices and device lists, and the preferred incoming and outgoing targets.
    /// Setting a preferred target to an unknown id is refused; a change is pushed to every client
    /// as a PreferredTargetChangedEvent.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private readonly List<Device> devices = new List<Device>
        {
            new Device { id = "dev-desk", name = "Desk phone", number = "+49 89 7007 100", type = DeviceType.FIXED, subType = DeviceSubType.PHONE, rnaTimeout = 20 },
            new Device { id = "dev-mobile", name = "Mobile", number = "+49 170 7007 100", type = DeviceType.MOBILE, subType = DeviceSubType.USERDEFINED, rnaTimeout = 25 },
            new Device { id = "dev-soft", name = "Softphone", number = "+49 89 7007 100", type = DeviceType.WORKPOINT, subType = DeviceSubType.LOCAL, rnaTimeout = 20, isReadOnly = true }
        };

        private readonly List<DeviceList> deviceLists = new List<DeviceList>();

        private PreferredTarget incomingTarget = new PreferredTarget { idField = "dev-desk", isDeviceField = true };

        private PreferredTarget outgoingTarget = new PreferredTarget { idField = "dev-desk", isDeviceField = true };

        private Reply Answer(GetTargetsRequest request)
        {
            lock (state.Lock)
            {
                return new GetTargetsReply
                {
                    targets = new Targets
                    {
                        devices = devices.ToArray(),
                        deviceLists = deviceLists.ToArray(),
                        incomingTarget = incomingTarget,
                        outgoingTarget = outgoingTarget
                    }
                };
            }
        }

        private Reply Answer(GetPreferredTargetRequest request)
        {
            lock (state.Lock)
            {
                return new GetPreferredTargetReply { incomingTarget = incomingTarget, outgoingTarget = outgoingTarget };
            }
        }

        /// <summary>
        /// A target left out keeps its value.
        /// </summary>
        private Reply Answer(SetPreferredTargetRequest request)
        {
            PreferredTargetChangedEvent changed;
            lock (state.Lock)
            {
                CheckTarget(request.incomingTarget);
                CheckTarget(request.outgoingTarget);
                if (request.incomingTarget != null)
                {
                    incomingTarget = request.incomingTarget;
                }
                if (request.outgoingTarget != null)
                {
                    outgoingTarget = request.outgoingTarget;
                }
                changed = new PreferredTargetChangedEvent { incomingTarget = incomingTarget, outgoingTarget = outgoingTarget };
            }
            SendEvent(changed);
            return new SetPreferredTargetReply();
        }

        private Reply Answer(ShowTargetConfigWindowRequest request)
        {
            return new ShowTargetConfigWindowReply();
        }

        private void CheckTarget(PreferredTarget target)
        {
            if (target == null)
            {
                return;
            }
            bool known = target.isDeviceField
                ? devices.Any(d => d.id == target.idField)
                : deviceLists.Any(l => l.id == target.idField);
            if (!known)
            {
                throw new KeyNotFoundException("no " + (target.isDeviceField ? "device " : "device list ") + target.idField);
            }
        }
    }
}

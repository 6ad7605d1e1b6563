/*
 * Converts target settings between the API-side Targets and PreferredTarget types and the
 * remote-control object types, in both directions, through one shared instance returned by
 * getInstance. Device and device-list arrays are handed to DeviceMapper and DeviceListMapper,
 * while this class handles the preferred target itself. The API side holds incoming and outgoing
 * routing in one PreferredTarget, whereas the remote-control side splits it into separate incoming
 * and outgoing objects. A missing side maps to an empty id and a false device flag.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;

using OSC = Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using ODC = Siemens.OptiClient.RemoteControlObjects;

// Singleton mapper for mapping Target
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Target
{
    internal sealed class TargetMapper
    {
        /// <summary>
        /// Built once during type initialization, so getInstance needs no locking, and every caller
        /// shares the same mapper, which keeps no state between calls.
        /// </summary>
        private static readonly TargetMapper INSTANCE = new TargetMapper();

        private TargetMapper() { }
        public static TargetMapper getInstance()
        {
            return INSTANCE;
        }

        internal OSC.PreferredTarget mapToAPIObject(ODC.PreferredTarget incomingTarget, ODC.PreferredTarget outgoingTarget)
        {
            // These defaults stand in for a missing side, and a PreferredTarget is returned even
            // when both inputs are null, carrying empty ids and false flags.
            string inTargetId = "";
            string outTargetId = "";
            bool isOutGoingDevice = false;
            bool isInComingDevice = false;

            if (incomingTarget != null)
            {
                inTargetId = incomingTarget.idField;
                isInComingDevice = incomingTarget.isDeviceField;
            }

            if (outgoingTarget != null)
            {
                outTargetId = outgoingTarget.idField;
                isOutGoingDevice = outgoingTarget.isDeviceField;
            }

            return new OSC.PreferredTarget(inTargetId, isInComingDevice, outTargetId, isOutGoingDevice);
        }
        /// <summary>
        /// Builds a single remote-control target; the caller decides whether it is used as the
        /// incoming or the outgoing one.
        /// </summary>
        internal ODC.PreferredTarget mapToODCObject(string id, bool isDevice)
        {
            return new ODC.PreferredTarget
            {
                idField = id,
                isDeviceField = isDevice
            };
        }


        internal OSC.Targets mapToAPIObject(ODC.Targets objectToMap)
        {
            if (objectToMap != null)
            {
                string inTargetId = "";
                bool isInComingdev = false;
                string outTargetId = "";
                bool isOutGoingdev = false;
                PreferredTarget preferredTarget = null;

                // Devices and device lists are converted before the preferred target is examined.
                OSC.Device[] devices = DeviceMapper.mapToAPIObject(objectToMap.devices);
                OSC.DeviceList[] deviceLists = DeviceListMapper.mapToAPIObject(objectToMap.deviceLists);

                if (objectToMap.incomingTarget != null)
                {
                    inTargetId = objectToMap.incomingTarget.idField;
                    isInComingdev = objectToMap.incomingTarget.isDeviceField;

                }
                if (objectToMap.outgoingTarget != null)
                {
                    outTargetId = objectToMap.outgoingTarget.idField;
                    isOutGoingdev = objectToMap.outgoingTarget.isDeviceField;
                }
                // Unlike the two-argument overload, preferredTarget stays null when both sides are
                // absent. If only the incoming side is present, for example id "A" marked as a
                // device, the result is ("A", true, "", false).
                if (objectToMap.outgoingTarget != null || objectToMap.incomingTarget != null)
                {
                    preferredTarget = new PreferredTarget(inTargetId, isInComingdev, outTargetId, isOutGoingdev);

                }
                return new OSC.Targets(devices, deviceLists, preferredTarget);
            }
            // Null input gives null rather than an empty Targets.
            return null;
        }

        /// <summary>
        /// Returns null for null input. Incoming and outgoing targets are always created, and both
        /// are filled from the single preferred target of the API object when it is present.
        /// </summary>
        internal ODC.Targets mapToODCObject(OSC.Targets objectToMap)
        {
            if (objectToMap != null)
            {
                var devices = DeviceMapper.mapToODCObject(objectToMap.getDevices());

                var deviceLists = DeviceListMapper.mapToODCObject(objectToMap.getDeviceLists());

                // Because both objects are always set, passing the result back through
                // mapToAPIObject yields a non-null preferred target even when the original had
                // none.
                var inComingTarget = new ODC.PreferredTarget();
                var outGoingTarget = new ODC.PreferredTarget();

                if (objectToMap.getPreferredTarget() != null)
                {
                    inComingTarget.idField = objectToMap.getPreferredTarget().getIncomingTargetID();
                    inComingTarget.isDeviceField = objectToMap.getPreferredTarget().isIncomingDevice();

                    outGoingTarget.idField = objectToMap.getPreferredTarget().getOutgoingTargetID();
                    outGoingTarget.isDeviceField = objectToMap.getPreferredTarget().isOutgoingDevice();
                }

                return new ODC.Targets
                {
                    devices = devices,
                    deviceLists = deviceLists,
                    incomingTarget = inComingTarget,
                    outgoingTarget = outGoingTarget
                };
            }
            return null;
        }
    }
}

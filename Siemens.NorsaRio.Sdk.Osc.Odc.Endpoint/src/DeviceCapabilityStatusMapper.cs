/*
 * Converts capability states from the remote control layer into API DeviceCapabilityStatus
 * objects, either from structured status records or from key/value properties whose value holds
 * the enabled flag. The array overloads walk their input in order, so output index i matches input
 * index i. A null input array yields an empty array rather than null.
 */
using ODC = Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using PridaLor.Logger;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    public sealed class DeviceCapabilityStatusMapper
    {
        public static DeviceCapabilityStatus[] mapToAPIObject(ODC.DeviceCapabilityStatus[] odcDeviceCapabilityStates)
        {
            if (odcDeviceCapabilityStates != null)
            {
                int num = odcDeviceCapabilityStates.GetLength(0);
                DeviceCapabilityStatus[] array = new DeviceCapabilityStatus[num];

                for (int i = 0; i < num; i++)
                {
                    array[i] = new DeviceCapabilityStatus(DeviceCapabilityMapper.mapToAPIObject(odcDeviceCapabilityStates[i].capability),
                                                          odcDeviceCapabilityStates[i].isEnabled);
                }
                return array;
            }
            return new DeviceCapabilityStatus[0];
        }

        public static DeviceCapabilityStatus mapToAPIObject(ODC.Property odcProperty)
        {
            bool isEnabled = false;
            DeviceCapabilityStatus capabilityState = null;
            if (odcProperty != null)
            {
                // TryParse leaves isEnabled false when the value is null or is not boolean text,
                // so "TRUE" gives true but "yes" or "1" gives false.
                Boolean.TryParse(odcProperty.value, out isEnabled);
                capabilityState = new DeviceCapabilityStatus(DeviceCapabilityMapper.mapToAPIObject(odcProperty.key), isEnabled);
            }
            // A null property yields null here, not a disabled status.
            return capabilityState;
        }

        public static DeviceCapabilityStatus[] mapToAPIObject(ODC.Property[] odcProperties)
        {
            if (odcProperties != null)
            {
                int num = odcProperties.GetLength(0);
                DeviceCapabilityStatus[] array = new DeviceCapabilityStatus[num];

                for (int i = 0; i < num; i++)
                {
                    // Entries built from null properties stay null in the result array.
                    array[i] = DeviceCapabilityStatusMapper.mapToAPIObject(odcProperties[i]);
                }
                return array;
            }
            return new DeviceCapabilityStatus[0];
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }
}

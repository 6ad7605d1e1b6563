/*
 * Converts device feature statuses, each a feature plus an on/off flag, between the SDK and
 * remote-control forms, singly or as arrays, and from string key/value properties. The feature
 * part goes through DeviceFeatureMapper. The array overloads call the single-item overloads for
 * each element.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using ODCEndpoint = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    public sealed class DeviceFeatureStatusMapper
    {
        /// <summary>
        /// The argument must not be null, since its getters are called directly. An unmapped
        /// feature is sent as NONE, with its flag copied unchanged.
        /// </summary>
        public static ODCEndpoint.DeviceFeatureStatus mapToODCObject(DeviceFeatureStatus apiDeviceFeatureStatus)
        {
            ODCEndpoint.DeviceFeatureEnum deviceFeature = DeviceFeatureMapper.mapToODCObject(apiDeviceFeatureStatus.getFeature());
            return new ODCEndpoint.DeviceFeatureStatus { feature = deviceFeature, status = apiDeviceFeatureStatus.isActive()};
        }

        public static DeviceFeatureStatus mapToAPIObject(ODCEndpoint.DeviceFeatureStatus odcDeviceFeatureStatus)
        {
            return new DeviceFeatureStatus(DeviceFeatureMapper.mapToAPIObject(odcDeviceFeatureStatus.feature), odcDeviceFeatureStatus.status);
        }

        /// <summary>
        /// A null array gives an empty array. A null element throws when its feature field is read,
        /// because the element's static type selects the record overload rather than the property
        /// overload.
        /// </summary>
        public static DeviceFeatureStatus[] mapToAPIObject(ODCEndpoint.DeviceFeatureStatus[] odcDeviceFeatureStates)
        {
            if(odcDeviceFeatureStates != null)
            {
                int deviceFeaturestatusSize = odcDeviceFeatureStates.GetLength(0);
                DeviceFeatureStatus[] retVal = new DeviceFeatureStatus[deviceFeaturestatusSize];
                for (int i = 0; i < deviceFeaturestatusSize; i++)
                {
                    retVal[i] = mapToAPIObject(odcDeviceFeatureStates[i]);
                }
                return retVal;
            }
            return new DeviceFeatureStatus[0];
        }

        public static DeviceFeatureStatus mapToAPIObject(ODCEndpoint.Property odcProperty)
        {
            bool retVal = false;
            DeviceFeatureStatus result = null;
            // A null property returns null, and the array overload below stores that null at the
            // same index instead of throwing. A value that Boolean.TryParse rejects, such as "on",
            // gives an inactive status.
            if (odcProperty != null)
            {
                Boolean.TryParse(odcProperty.value, out retVal);
                result = new DeviceFeatureStatus(DeviceFeatureMapper.mapToAPIObject(odcProperty.key), retVal);
            }

            return result;
        }
        public static DeviceFeatureStatus[] mapToAPIObject(ODCEndpoint.Property[] odcProperties)
        {
            if (odcProperties != null)
            {
                int deviceFeaturestatusSize = odcProperties.GetLength(0);
                DeviceFeatureStatus[] retVal = new DeviceFeatureStatus[deviceFeaturestatusSize];
                for (int i = 0; i < deviceFeaturestatusSize; i++)
                {
                    retVal[i] = mapToAPIObject(odcProperties[i]);
                }
                return retVal;
            }
            return new DeviceFeatureStatus[0];
        }

    }
}

/*
 * Converts device capabilities into the SDK enum, either from the remote-control enum or from
 * communication-layer text keys. Neither method in this class maps back the other way. Both start
 * from NONE, overwrite it on a match, and log unmatched input on the shared logger. Each
 * recognizes four capabilities.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using ODCEndpoint = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    public sealed class DeviceCapabilityMapper
    {
        private static LogDispatcher log = LogDispatcher.Instance;


        /// <summary>
        /// Any input with no case, NONE included, is logged as a warning and returned as NONE.
        /// </summary>
        public static DeviceCapability mapToAPIObject(ODCEndpoint.DeviceCapability odcDeviceCapability)
        {
            DeviceCapability retVal = DeviceCapability.NONE;

            switch (odcDeviceCapability)
            {
                case ODCEndpoint.DeviceCapability.CTI_CONTROL:
                    retVal = DeviceCapability.CTI_CONTROL;
                    break;
                case ODCEndpoint.DeviceCapability.SIP_ENDPOINT:
                    retVal = DeviceCapability.SIP_ENDPOINT;
                    break;
                case ODCEndpoint.DeviceCapability.VIDEO:
                    retVal = DeviceCapability.VIDEO;
                    break;
                case ODCEndpoint.DeviceCapability.VIDEO_CALL:
                    retVal = DeviceCapability.VIDEO_CALL;
                    break;
                default:
                    log.warning("Received unknown Device Capability(" + odcDeviceCapability.ToString() + " from ODC.");
                    retVal = DeviceCapability.NONE;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Exact, case-sensitive key match: "DEVICE_CAPABILITY_VIDEO_CALL" gives VIDEO_CALL, which
        /// is a separate result from the plain VIDEO key.
        /// </summary>
        public static DeviceCapability mapToAPIObject(string odcDeviceCapability)
        {
            DeviceCapability retVal = DeviceCapability.NONE;

            switch (odcDeviceCapability)
            {
                case "DEVICE_CAPABILITY_VIDEO":
                    retVal = DeviceCapability.VIDEO;
                    break;
                    
                case "DEVICE_CAPABILITY_CTI_CONTROL": 
                    retVal = DeviceCapability.CTI_CONTROL;
                    break;
                    
                case "DEVICE_CAPABILITY_SIP_ENDPOINT": 
                    retVal = DeviceCapability.SIP_ENDPOINT;
                    break;
                    
                case "DEVICE_CAPABILITY_VIDEO_CALL": 
                    retVal = DeviceCapability.VIDEO_CALL;
                    break;

                // Null keys also land here. This path logs at error level and returns the initial
                // NONE.
                default: 
                    log.error("Received unexpected Device Capability from Communication layer: " + odcDeviceCapability);
                    break;
            }
            return retVal;
        }

    }
}

/*
 * Converts device features between the SDK enum and the remote-control DeviceFeatureEnum in both
 * directions, and from communication-layer text keys into the SDK enum. DeviceFeatureStatusMapper
 * calls these methods for the feature half of every status it converts. Each method begins at NONE
 * and replaces it on a match; otherwise it logs and returns NONE. As a result, a feature unknown
 * on either side surfaces as NONE rather than as an exception.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using ODCEndpoint = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    public sealed class DeviceFeatureMapper
    {
        /// <summary>
        /// Logger shared by all three static methods.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Seven features map by name. The default branch catches NONE and any value not listed,
        /// logs a warning, and yields NONE.
        /// </summary>
        public static ODCEndpoint.DeviceFeatureEnum mapToODCObject(DeviceFeature apiDeviceFeature)
        {
            ODCEndpoint.DeviceFeatureEnum retVal = ODCEndpoint.DeviceFeatureEnum.NONE;

            switch (apiDeviceFeature)
            {
                case DeviceFeature.DO_NOT_DISTURB:
                    retVal = ODCEndpoint.DeviceFeatureEnum.DO_NOT_DISTURB;
                    break;
                case DeviceFeature.NAME_DIALING:
                    retVal = ODCEndpoint.DeviceFeatureEnum.NAME_DIALING;
                    break;
                case DeviceFeature.SECOND_CALL_WITHOUT_TONE:
                    retVal = ODCEndpoint.DeviceFeatureEnum.SECOND_CALL_WITHOUT_TONE;
                    break;
                case DeviceFeature.SECOND_CALL_WAITING:
                    retVal = ODCEndpoint.DeviceFeatureEnum.SECOND_CALL_WAITING;
                    break;
                case DeviceFeature.SILENCE:
                    retVal = ODCEndpoint.DeviceFeatureEnum.SILENCE;
                    break;
                case DeviceFeature.CAMERA:
                    retVal = ODCEndpoint.DeviceFeatureEnum.CAMERA;
                    break;
                case DeviceFeature.VIDEO_CALL:
                    retVal = ODCEndpoint.DeviceFeatureEnum.VIDEO_CALL;
                    break;
                default:
                    log.warning("Received unknown Device Feature(" + apiDeviceFeature.ToString() + " from API.");
                    retVal = ODCEndpoint.DeviceFeatureEnum.NONE;
                    break;
            }
           return retVal;
        }

        /// <summary>
        /// Covers the same seven members as mapToODCObject, listed in a different order. The order
        /// has no effect, because each case matches exactly one value. Members outside the seven
        /// become NONE with a warning.
        /// </summary>
        public static DeviceFeature mapToAPIObject(ODCEndpoint.DeviceFeatureEnum odcDeviceFeature)
        {
            DeviceFeature retVal = DeviceFeature.NONE;

            switch (odcDeviceFeature)
            {
                case ODCEndpoint.DeviceFeatureEnum.DO_NOT_DISTURB:
                    retVal = DeviceFeature.DO_NOT_DISTURB;
                    break;
                case ODCEndpoint.DeviceFeatureEnum.SILENCE:
                    retVal = DeviceFeature.SILENCE;
                    break;
                case ODCEndpoint.DeviceFeatureEnum.SECOND_CALL_WITHOUT_TONE:
                    retVal = DeviceFeature.SECOND_CALL_WITHOUT_TONE;
                    break;
                case ODCEndpoint.DeviceFeatureEnum.SECOND_CALL_WAITING:
                    retVal = DeviceFeature.SECOND_CALL_WAITING;
                    break;
                case ODCEndpoint.DeviceFeatureEnum.NAME_DIALING:
                    retVal = DeviceFeature.NAME_DIALING;
                    break;
                case ODCEndpoint.DeviceFeatureEnum.CAMERA:
                    retVal = DeviceFeature.CAMERA;
                    break;
                case ODCEndpoint.DeviceFeatureEnum.VIDEO_CALL:
                    retVal = DeviceFeature.VIDEO_CALL;
                    break;
                default:
                    log.warning("Received unknown Device Feature(" + odcDeviceFeature.ToString() + " from ODC.");
                    retVal = DeviceFeature.NONE;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// After the prefix, these keys join words without underscores. So
        /// "DEVICE_FEATURE_DONOTDISTURB" matches, but "DEVICE_FEATURE_DO_NOT_DISTURB" does not and
        /// falls to default. Matching is exact and case-sensitive.
        /// </summary>
        public static DeviceFeature mapToAPIObject(string odcDeviceFeature)
        {
            DeviceFeature retVal = DeviceFeature.NONE;

            switch (odcDeviceFeature)
            {
                case "DEVICE_FEATURE_DONOTDISTURB":
                    retVal = DeviceFeature.DO_NOT_DISTURB;
                    break;

                case "DEVICE_FEATURE_SILENCE": 
                    retVal = DeviceFeature.SILENCE;
                    break;
                    
                case "DEVICE_FEATURE_SECONDCALLWITHOUTTONE": 
                    retVal = DeviceFeature.SECOND_CALL_WITHOUT_TONE;
                    break;
                    
                case "DEVICE_FEATURE_SECONDCALLWAITING": 
                    retVal = DeviceFeature.SECOND_CALL_WAITING;
                    break;
                    
                case "DEVICE_FEATURE_NAMEDIALING": 
                    retVal = DeviceFeature.NAME_DIALING;
                    break;

                case "DEVICE_FEATURE_CAMERA":
                    retVal = DeviceFeature.CAMERA;
                    break;

                case "DEVICE_FEATURE_VIDEOCALL":
                    retVal = DeviceFeature.VIDEO_CALL;
                    break;

                // Reached for null and unmatched keys. This branch logs at error level rather than
                // warning and leaves retVal at NONE. The caller still receives a value, so a bad
                // key produces a status whose feature is NONE.
                default:
                    log.error("Received unexpected Device Feature from Communication layer: " + odcDeviceFeature);
                    break;
            }
            return retVal;
        }

    }
}

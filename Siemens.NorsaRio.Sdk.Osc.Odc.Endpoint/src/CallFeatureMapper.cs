/*
 * Converts call features between the SDK enum and the remote-control enum in both directions, and
 * from communication-layer text keys into the SDK enum. All three methods start from NONE and
 * replace it on a match; unknown input is logged on the shared logger and yields NONE. The two
 * enum methods cover the same seven members, so those members round-trip through them unchanged.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using ODCEndpoint = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    public sealed class CallFeatureMapper
    {
        /// <summary>
        /// Logger shared by the three static mapping methods.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Seven features map across by name, PICKUP_GROUP included. Any other value, NONE among
        /// them, hits the default branch, logs a warning and returns NONE.
        /// </summary>
        public static ODCEndpoint.CallFeature mapToODCObject(CallFeature apiCallFeature)
        {
            ODCEndpoint.CallFeature retVal = ODCEndpoint.CallFeature.NONE;

            switch (apiCallFeature)
            {
                case CallFeature.MUTE:
                    retVal = ODCEndpoint.CallFeature.MUTE;
                    break;
                case CallFeature.RECORD:
                    retVal = ODCEndpoint.CallFeature.RECORD;
                    break;
                case CallFeature.SECONDSET:
                    retVal = ODCEndpoint.CallFeature.SECONDSET;
                    break;
                case CallFeature.HEADSET:
                    retVal = ODCEndpoint.CallFeature.HEADSET;
                    break;
                case CallFeature.FREESET:
                    retVal = ODCEndpoint.CallFeature.FREESET;
                    break;
                case CallFeature.TRANSMIT_VIDEO:
                    retVal = ODCEndpoint.CallFeature.TRANSMIT_VIDEO;
                    break;
                case CallFeature.PICKUP_GROUP:
                    retVal= ODCEndpoint.CallFeature.PICKUP_GROUP;
                    break;
                default:
                    log.warning("Received unknown Call Feature(" + apiCallFeature.ToString() + " from API.");
                    retVal = ODCEndpoint.CallFeature.NONE;
                    break;
            }


            return retVal;
        }

        /// <summary>
        /// Inverse of mapToODCObject. For example, ODC HEADSET gives API HEADSET, and passing that
        /// back through mapToODCObject gives ODC HEADSET again.
        /// </summary>
        public static CallFeature mapToAPIObject(ODCEndpoint.CallFeature odcCallFeature)
        {
            CallFeature retVal = CallFeature.NONE;

            switch (odcCallFeature)
            {
                case ODCEndpoint.CallFeature.MUTE:
                    retVal = CallFeature.MUTE;
                    break;
                case ODCEndpoint.CallFeature.RECORD:
                    retVal = CallFeature.RECORD;
                    break;
                case ODCEndpoint.CallFeature.SECONDSET:
                    retVal = CallFeature.SECONDSET;
                    break;
                case ODCEndpoint.CallFeature.HEADSET:
                    retVal = CallFeature.HEADSET;
                    break;
                case ODCEndpoint.CallFeature.FREESET:
                    retVal = CallFeature.FREESET;
                    break;
                case ODCEndpoint.CallFeature.TRANSMIT_VIDEO:
                    retVal = CallFeature.TRANSMIT_VIDEO;
                    break;
                case ODCEndpoint.CallFeature.PICKUP_GROUP:
                    retVal = CallFeature.PICKUP_GROUP;
                    break;
                default:
                    log.warning("Received unknown Call Feature(" + odcCallFeature.ToString() + " from ODC.");
                    retVal = CallFeature.NONE;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Keys must match exactly, including case, so "CALL_FEATURE_TRANSMIT_VIDEO" gives
        /// TRANSMIT_VIDEO. These keys carry a CALL_FEATURE_ prefix and keep the underscores of the
        /// enum names.
        /// </summary>
        public static CallFeature mapToAPIObject(string odcCallFeature)
        {
            CallFeature retVal = CallFeature.NONE;

            switch (odcCallFeature)
            {
                case "CALL_FEATURE_RECORD":
                    retVal = CallFeature.RECORD;
                    break;

                case "CALL_FEATURE_MUTE":
                    retVal = CallFeature.MUTE;
                    break;

                case "CALL_FEATURE_SECONDSET":
                    retVal = CallFeature.SECONDSET;
                    break;

                case "CALL_FEATURE_HEADSET":
                    retVal = CallFeature.HEADSET;
                    break;

                case "CALL_FEATURE_FREESET":
                    retVal = CallFeature.FREESET;
                    break;

                case "CALL_FEATURE_TRANSMIT_VIDEO":
                    retVal = CallFeature.TRANSMIT_VIDEO;
                    break;

                case "CALL_FEATURE_PICKUP_GROUP":
                    retVal = CallFeature.PICKUP_GROUP;
                    break;

                // Null and unrecognized keys both arrive here, since a string switch sends null to
                // default. For null, the log line shows an empty value. In both cases NONE is
                // returned.
                default:
                    log.error("Received unexpected Call Feature from Communication layer: " + odcCallFeature);
                    break;
            }
            return retVal;
        }

    }
}

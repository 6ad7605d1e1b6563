/*
 * Converts call capabilities between the SDK enum and the remote-control enum, and from the text
 * keys that arrive from the communication layer into the SDK enum. Each method is a switch that
 * starts from NONE and overwrites it on a match. Unmatched input is logged through the shared
 * logger and returns NONE. The string overload is the one CallCapabilityStatusMapper calls when it
 * decodes key/value properties.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using ODCEndpoint = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    public sealed class CallCapabilityMapper
    {
        /// <summary>
        /// One logger shared by all the static methods, initialized once with the class.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Six capabilities map across by name. Any other value goes to the default branch, is
        /// logged as a warning and becomes NONE; this includes NONE and CAN_PICKUP_CALL_GROUP,
        /// which have no case here.
        /// </summary>
        public static ODCEndpoint.CallCapability mapToODCObject(CallCapability apiCallCapability)
        {
            ODCEndpoint.CallCapability retVal = ODCEndpoint.CallCapability.NONE;

            switch (apiCallCapability)
            {
                case CallCapability.CAN_ANSWER:
                    retVal = ODCEndpoint.CallCapability.CAN_ANSWER;
                    break;
                case CallCapability.CAN_MUTE:
                    retVal = ODCEndpoint.CallCapability.CAN_MUTE;
                    break;
                case CallCapability.CAN_RECORD:
                    retVal = ODCEndpoint.CallCapability.CAN_RECORD;
                    break;
                case CallCapability.CAN_RELEASE:
                    retVal = ODCEndpoint.CallCapability.CAN_RELEASE;
                    break;
                case CallCapability.CAN_TRANSMIT_VIDEO:
                    retVal = ODCEndpoint.CallCapability.CAN_TRANSMIT_VIDEO;
                    break;
                case CallCapability.CAN_ACTIVATE_SECOND_SET:
                    retVal = ODCEndpoint.CallCapability.CAN_ACTIVATE_SECOND_SET;
                    break;
                default:
                    log.warning("Received unknown Call Capability(" + apiCallCapability.ToString() + " from API.");
                    retVal = ODCEndpoint.CallCapability.NONE;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Mirror of mapToODCObject over the same six members, so any of them passed through both
        /// methods comes back unchanged. Any other value becomes NONE with a warning.
        /// </summary>
        public static CallCapability mapToAPIObject(ODCEndpoint.CallCapability odcCallCapability)
        {
            CallCapability retVal = CallCapability.NONE;

            switch (odcCallCapability)
            {
                case ODCEndpoint.CallCapability.CAN_ANSWER:
                    retVal = CallCapability.CAN_ANSWER;
                    break;
                case ODCEndpoint.CallCapability.CAN_MUTE:
                    retVal = CallCapability.CAN_MUTE;
                    break;
                case ODCEndpoint.CallCapability.CAN_RECORD:
                    retVal = CallCapability.CAN_RECORD;
                    break;
                case ODCEndpoint.CallCapability.CAN_RELEASE:
                    retVal = CallCapability.CAN_RELEASE;
                    break;
                case ODCEndpoint.CallCapability.CAN_TRANSMIT_VIDEO:
                    retVal = CallCapability.CAN_TRANSMIT_VIDEO;
                    break;
                case ODCEndpoint.CallCapability.CAN_ACTIVATE_SECOND_SET:
                    retVal = CallCapability.CAN_ACTIVATE_SECOND_SET;
                    break;
                default:
                    log.warning("Received unknown Call Capability(" + odcCallCapability.ToString() + " from ODC.");
                    retVal = CallCapability.NONE;
                    break;
            }
           return retVal;
        }

        /// <summary>
        /// Matches the key text exactly and case-sensitively, so "CALL_CAPABILITY_CAN_ANSWER"
        /// yields CAN_ANSWER but "call_capability_can_answer" does not match. This is the only
        /// method in the class that produces CAN_PICKUP_CALL_GROUP.
        /// </summary>
        public static CallCapability mapToAPIObject(string odcCallCapability)
        {
            CallCapability retVal = CallCapability.NONE;

            switch (odcCallCapability)
            {
                case "CALL_CAPABILITY_CAN_ANSWER":
                    retVal = CallCapability.CAN_ANSWER;
                    break;
                    
                case "CALL_CAPABILITY_CAN_RELEASE":
                    retVal = CallCapability.CAN_RELEASE;
                    break;
                    
                case "CALL_CAPABILITY_CAN_RECORD": 
                    retVal = CallCapability.CAN_RECORD;
                    break;
                    
                case "CALL_CAPABILITY_CAN_MUTE": 
                    retVal = CallCapability.CAN_MUTE;
                    break;
                    
                case "CALL_CAPABILITY_CAN_TRANSMIT_VIDEO":
                    retVal = CallCapability.CAN_TRANSMIT_VIDEO;
                    break;

                case "CALL_CAPABILITY_CAN_ACTIVATE_SECOND_SET":
                    retVal = CallCapability.CAN_ACTIVATE_SECOND_SET;
                    break;

                case "CALL_CAPABILITY_CAN_PICKUP_GROUP":
                    retVal = CallCapability.CAN_PICKUP_CALL_GROUP;
                    break;

                // Null and unrecognized keys both land here, because a string switch sends null to
                // default. Unlike the enum overloads, this branch logs at error level, and it
                // leaves retVal at its initial NONE.
                default:
                    log.error("Received unexpexted Call Capability from Communication layer: " + odcCallCapability);
                    break;
            }
            return retVal;
        }

    }
}

/*
 * Builds SDK call capability status objects, each pairing a capability with an availability flag,
 * from either typed status records or string key/value properties. Capability names go through
 * CallCapabilityMapper. Flags are either copied directly or parsed from text. A null input gives
 * an empty array, or null for a single property.
 */
using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using ODCEndpoint = Siemens.OptiClient.RemoteControlObjects;

/// <summary>
/// The namespace contains helper classes to map the the API to ODC objects for the internal communication with ODC
/// </summary>
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    public sealed class CallCapabilityStatusMapper
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Maps the ODC call capability status array to API object
        /// </summary>
        /// <param name="odcCallCapabilityStates">ODC object</param>
        /// <returns>The API object</returns>
        public static CallCapabilityStatus[] mapToAPIObject(ODCEndpoint.CallCapabilityStatus[] odcCallCapabilityStates)
        {
            // A null input array yields an empty array rather than null, so callers can iterate
            // the result without checking. The elements themselves must not be null, because their
            // fields are read directly.
            if(odcCallCapabilityStates != null)
            {
                int capabilitystatusSize = odcCallCapabilityStates.GetLength(0);
                CallCapabilityStatus[] retVal = new CallCapabilityStatus[capabilitystatusSize];
                for (int i = 0; i < capabilitystatusSize; i++)
                {
                    retVal[i] = new CallCapabilityStatus(CallCapabilityMapper.mapToAPIObject(odcCallCapabilityStates[i].capability), odcCallCapabilityStates[i].isAvailable);
                }
                return retVal;
            }
            return new CallCapabilityStatus[0];
        }

        public static CallCapabilityStatus mapToAPIObject(ODCEndpoint.Property odcProperty)
        {
            bool retVal = false;
            CallCapabilityStatus result = null;
            if (odcProperty != null)
            {
                // TryParse accepts "True" or "false" in any letter case. Other text such as "1" or
                // "yes" fails and leaves retVal false, so the capability reads as unavailable.
                Boolean.TryParse(odcProperty.value, out retVal);
                result = new CallCapabilityStatus(CallCapabilityMapper.mapToAPIObject(odcProperty.key), retVal);
            }

            return result;
        }
        public static CallCapabilityStatus[] mapToAPIObject(ODCEndpoint.Property[] odcProperties)
        {
            if (odcProperties != null)
            {
                int capabilitystatusSize = odcProperties.GetLength(0);
                CallCapabilityStatus[] retVal = new CallCapabilityStatus[capabilitystatusSize];
                // This flag is reused across iterations without being reset. That is harmless,
                // because TryParse assigns its out argument on every call and sets it to false on
                // failure.
                bool fEnabled = false;
                for (int i = 0; i < capabilitystatusSize; i++)
                {
                    Boolean.TryParse(odcProperties[i].value, out fEnabled);
                    retVal[i] = new CallCapabilityStatus(CallCapabilityMapper.mapToAPIObject(odcProperties[i].key), fEnabled);
                }
                return retVal;
            }
            return new CallCapabilityStatus[0];
        }


    }
}

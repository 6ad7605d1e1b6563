namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    using System;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;

    /// <summary>
    /// Provides methods for mapping call feature states.
    /// </summary>
    public sealed class CallFeatureStatusMapper
    {
        /// <summary>
        /// Converts a ODC call feature status to a API call feature status.
        /// </summary>
        /// <param name="odcCallFeatureStatus">The ODC call feature state.</param>
        /// <returns>The API call feature state.</returns>
        public static CallFeatureStatus mapToAPIObject(OptiClient.RemoteControlObjects.CallFeatureStatus odcCallFeatureStatus)
        {
            // Only the feature is translated; the status flag is copied through unchanged. A null
            // argument throws here, unlike the array overload.
            return new CallFeatureStatus(CallFeatureMapper.mapToAPIObject(odcCallFeatureStatus.feature), odcCallFeatureStatus.status);
        }

        /// <summary>
        /// Converts an array of ODC call feature states to an array of API call feature states.
        /// </summary>
        /// <param name="odcCallFeatureStates">The ODC call feature states.</param>
        /// <returns>The API call feature states.</returns>
        public static CallFeatureStatus[] mapToAPIObject(OptiClient.RemoteControlObjects.CallFeatureStatus[] odcCallFeatureStates)
        {
            // A null array yields an empty array rather than null, so callers can iterate the
            // result without a null check.
            if (odcCallFeatureStates != null)
            {
                int count = odcCallFeatureStates.GetLength(0);
                CallFeatureStatus[] result = new CallFeatureStatus[count];

                for (int i = 0; i < count; i++)
                {
                    // A null element in the input array throws here; elements are not skipped.
                    result[i] = new CallFeatureStatus(CallFeatureMapper.mapToAPIObject(odcCallFeatureStates[i].feature), odcCallFeatureStates[i].status);
                }
                return result;
            }
            else
            {
                return new CallFeatureStatus[0];
            }

        }

        /// <summary>
        /// Converts an API call feature state to an ODC call feature state.
        /// </summary>
        /// <param name="apiCallFeatureStatus">The API call feature state.</param>
        /// <returns>The ODC call feature state.</returns>
        public static OptiClient.RemoteControlObjects.CallFeatureStatus mapToODCObject(CallFeatureStatus apiCallFeatureStatus)
        {
            // The feature is translated back and the active flag becomes the status field, so this
            // reverses the single-status overload above.
            return new OptiClient.RemoteControlObjects.CallFeatureStatus() { feature = CallFeatureMapper.mapToODCObject(apiCallFeatureStatus.getFeature()), status = apiCallFeatureStatus.isActive() };
        }

        /// <summary>
        /// Builds a key/value property: the key is the ODC feature's ToString text with the
        /// CALL_FEATURE_ prefix and the value is the flag's "True" or "False".
        /// </summary>
        public static OptiClient.RemoteControlObjects.Property mapToODCProperty(CallFeatureStatus apiCallFeatureStatus)
        {
            return new OptiClient.RemoteControlObjects.Property() { key = "CALL_FEATURE_" + CallFeatureMapper.mapToODCObject(apiCallFeatureStatus.getFeature()).ToString(), value = apiCallFeatureStatus.isActive().ToString() };
        }

        /// <summary>
        /// Reverses mapToODCProperty. A null property yields null, not a status object.
        /// </summary>
        public static CallFeatureStatus mapToAPIObject(OptiClient.RemoteControlObjects.Property odcProperty)
        {
            var flag = false;
            CallFeatureStatus callFeatureStatus = null;

            if (odcProperty != null)
            {
                // If the value does not parse as a boolean, flag stays false, so a malformed value
                // reads as inactive rather than failing.
                Boolean.TryParse(odcProperty.value, out flag);
                callFeatureStatus = new CallFeatureStatus(CallFeatureMapper.mapToAPIObject(odcProperty.key), flag);
            }

            return callFeatureStatus;
        }

        public static CallFeatureStatus[] mapToAPIObject(OptiClient.RemoteControlObjects.Property[] odcProperties)
        {
            if (odcProperties != null)
            {
                int count = odcProperties.GetLength(0);
                CallFeatureStatus[] cfStates = new CallFeatureStatus[count];

                for (int i = 0; i < count; i++)
                {
                    // Null properties become null entries, so the result can hold nulls at the
                    // same positions as the input.
                    cfStates[i] = mapToAPIObject(odcProperties[i]);
                }

                return cfStates;
            }
            else
            {
                return new CallFeatureStatus[0];
            }

        }
    }
}

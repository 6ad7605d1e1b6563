using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    /// <summary>
    /// Pairs one DeviceFeature with its active flag and cannot be changed after construction. The
    /// same type is read back from the device and passed to setDeviceFeature to request a state.
    /// </summary>
    public class DeviceFeatureStatus
    {
        private DeviceFeature featureField;
        private bool isActiveField;

        public DeviceFeatureStatus(DeviceFeature feature, bool isActive)
        {
            isActiveField = isActive;
            featureField = feature;
        }

        /// <summary>
        /// Returns the feature
        /// </summary>
        /// <returns> feature </returns>
        public DeviceFeature getFeature()
        {
            return featureField;
        }

        /// <summary>
        /// Returns featureState
        /// </summary>
        /// <returns> 'true' if feature is active 'false' otherwise </returns>
        public bool isActive()
        {
            return isActiveField;
        }

        /// <summary>
        /// Example: Feature="SILENCE" isActive="True".
        /// </summary>
        override public String ToString()
        {
            return "<DeviceFeatureStatus Feature=\"" + this.featureField.ToString() +
               "\" isActive=\"" + this.isActiveField.ToString() +
               "\" /DeviceFeatureStatus>\n";
        }
    }
}

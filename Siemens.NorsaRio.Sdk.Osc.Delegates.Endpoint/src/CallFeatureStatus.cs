using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    /// <summary>
    /// Pairs a CallFeature with its active flag and cannot be changed after construction. Passed to
    /// setCallFeature to request a state, and returned by getCallFeature.
    /// </summary>
    public class CallFeatureStatus
    {
        private CallFeature featureField;
        private bool isActiveField;

        public CallFeatureStatus(CallFeature feature, bool isActive)
        {
            isActiveField = isActive;
            featureField = feature;
        }

        /// <summary>
        /// Returns the feature
        /// </summary>
        /// <returns> feature  </returns>
        public CallFeature getFeature()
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
        /// Example: Feature="MUTE" isActive="False".
        /// </summary>
        override public String ToString()
        {
            return "<CallFeatureStatus Feature=\"" + this.featureField.ToString() +
               "\" isActive=\"" + this.isActiveField.ToString() +
               "\" /CallFeatureStatus>\n";
        }
    }
}

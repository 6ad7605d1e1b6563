using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    /// <summary>
    /// Pairs one CallCapability with its enabled flag and cannot be changed after construction.
    /// Arrays of these come from getCallCapabilities and onCallCapabilitiesChanged.
    /// </summary>
    public class CallCapabilityStatus
    {
        private CallCapability capabilityField;
        private bool isEnabledField;

        public CallCapabilityStatus(CallCapability capability, bool isEnabled)
        {
            isEnabledField = isEnabled;
            capabilityField = capability;
        }

        /// <summary>
        /// Gets the capability enum
        /// </summary>
        /// <returns> capability </returns>
        public CallCapability getCapability()
        {
            return capabilityField;
        }

        /// <summary>
        /// Gets the capability status
        /// </summary>
        /// <returns> 'true' if enabled 'false' otherwise </returns>
        public bool isEnabled()
        {
            return isEnabledField;
        }

        /// <summary>
        /// The enum renders as its member name and the flag as "True" or "False", as bool.ToString
        /// always does.
        /// </summary>
        override public String ToString()
        {
            return "<CallCapabilityStatus Capability=\"" + this.capabilityField.ToString() +
               "\" isEnabled=\"" + this.isEnabledField.ToString() +
               "\" /CallCapabilityStatus>\n";
        }
    }
}

using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    /// <summary>
    /// Pairs a DeviceCapability with its enabled flag. EndpointDelegate has no setter for
    /// capabilities, so they are only read or pushed.
    /// </summary>
    public class DeviceCapabilityStatus
    {
        private DeviceCapability capabilityField;
        private bool enabledField;

        public DeviceCapabilityStatus(DeviceCapability capability, bool enabled)
        {
            capabilityField = capability;
            enabledField = enabled;
        }

        /// <summary>
        /// Gets the capability enum
        /// </summary>
        /// <returns> capability </returns>
        public DeviceCapability getCapability()
        {
            return capabilityField;
        }

        /// <summary>
        /// Returns the capability state
        /// </summary>
        /// <returns> 'true' if capability is enabled. 'false' otherwise </returns>
        public bool isEnabled()
        {
            return enabledField;
        }

        /// <summary>
        /// The attribute is named DeviceCapability here but Capability in CallCapabilityStatus.
        /// Code that parses both snippets must accept both names.
        /// </summary>
        override public String ToString()
        {
            return "<DeviceCapabilityStatus DeviceCapability=\"" + this.capabilityField.ToString() +
               "\" isEnabled=\"" + this.enabledField.ToString() +
               "\" /DeviceCapabilityStatus>\n";
        }
    }
}

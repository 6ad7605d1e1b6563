/*
 * Holds one network adapter's name, type, address list and IP protocol version, all set once
 * through the constructor, and renders them as a single self-closing markup element in ToString.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public class LANAdapter
    {
        public enum ProtocolVersion
        {
            IPv4,
            IPv6,
            UNKNOWN
        }

        private String adapterNameField;

        private String adapterTypeField;

		private String[] ipAddressField;

		/// <summary>
		/// The constructor always overwrites this UNKNOWN default with its version argument.
		/// </summary>
		private ProtocolVersion protocolVersionField = ProtocolVersion.UNKNOWN;

        public LANAdapter(String adapterName, String adapterType, String[] ipAddress, ProtocolVersion version)
		{
            this.adapterNameField = adapterName;
			this.adapterTypeField = adapterType;
			// Stores the caller's array reference, not a copy, so later changes to that array show
			// through getIpAddress and ToString.
			this.ipAddressField = ipAddress;
			this.protocolVersionField = version;
		}

		public String getAdapterName()
		{
            return this.adapterNameField;
		}

		public String getAdapterType()
		{
			return this.adapterTypeField;
		}

		public String[] getIpAddress()
		{
			return this.ipAddressField;
		}

		public ProtocolVersion getProtocolVersion()
		{
			return this.protocolVersionField;
		}

		public override String ToString()
		{
            // The address array becomes one attribute, its entries joined with "; " by the Utils
            // helper.
            return "<LANAdapter Name=\"" + this.adapterNameField + "\" Type=\""
				+ this.adapterTypeField + "\" Version=\"" + this.protocolVersionField
                + "\" IpAddress=\"" + Siemens.NorsaRio.Sdk.Osc.Windows.Utils.join("; ", this.ipAddressField) + "\"/>";
		}
    }
}

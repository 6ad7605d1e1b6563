/*
 * Holds one adapter's name, type text and addresses of a single protocol version. The constructor
 * fixes all values, and they are read back only through getters, with no setters.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Windows
{
    /// <summary>
    /// One network adapter of this machine with the addresses of one protocol version, as read by
    /// INet.retrieveLANAdapter.
    /// </summary>
    public class LANAdapter
    {
        public enum ProtocolVersion
        {
            IPv4,
            IPv6,
            UNKNOWN
        }

        private String adapterName;
        private String adapterType;
        private String[] ipAddress;
        /// <summary>
        /// The constructor always overwrites this UNKNOWN initializer, so an instance reports
        /// UNKNOWN only when a caller passes it.
        /// </summary>
        private ProtocolVersion protocolVersion = ProtocolVersion.UNKNOWN;

        public LANAdapter(String adapterName, String adapterType, String[] ipAddress, ProtocolVersion version)
        {
            this.adapterName = adapterName;
            this.adapterType = adapterType;
            this.ipAddress = ipAddress;
            this.protocolVersion = version;
        }

        public String getAdapterName()
        {
            return this.adapterName;
        }

        public String getAdapterType()
        {
            return this.adapterType;
        }

        /// <summary>
        /// Returns the stored array itself, so a caller that changes its elements changes this
        /// adapter's addresses.
        /// </summary>
        public String[] getIpAddress()
        {
            return this.ipAddress;
        }

        public ProtocolVersion getProtocolVersion()
        {
            return this.protocolVersion;
        }
    }
}

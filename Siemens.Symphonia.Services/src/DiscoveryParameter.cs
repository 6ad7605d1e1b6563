namespace Siemens.Symphonia.Services
{
    /// <summary>
    /// Contains public constants that might be used for discovery service calls.
    /// </summary>
    public class DiscoveryParameter
    {
        /// <summary> Specifies the native Symphonia protocol registered at the IETF </summary>
        public const string SYMPHONIA_PROTOCOL = "http";

        /// <summary> Specifies the HTTP protocol id </summary>
        public const string HTTP_PROTOCOL = "http";

        /// <summary> Specifies the HTTPS prootocol id </summary>
        public const string HTTPS_PROTOCOL = "https";

        /// <summary> Specifies the name of the standard Symphonia Discovery Service </summary>
        public const string DISCOVERYSERVICENAME = "com/siemens/symphonia/clientproxy/RemoteDiscovery";

        /// <summary>
        /// Cannot be created, as class contains only public constants.
        /// </summary>
        private DiscoveryParameter()
        {
        }
    }
}

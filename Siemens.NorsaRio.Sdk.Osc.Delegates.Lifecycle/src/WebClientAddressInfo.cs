using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    /// <summary>
    /// Holds the web-client address together with its authentication token.
    /// </summary>
    public class WebClientAddressInfo
    {
        private String webClientAddressField;
        private String webClientAuthenticationField;

        /// <summary>
        /// Create a WebClientAddressInfo
        /// </summary>
        public WebClientAddressInfo(String address, String webClientAuthenticationField)
        {
            this.webClientAddressField = address;
            this.webClientAuthenticationField = webClientAuthenticationField;
        }

        /// <summary>
        /// get address of webclient
        /// </summary>
        public String getWCAddress()
        {
            return this.webClientAddressField;
        }

        /// <summary>
        /// get authentication token
        /// </summary>
        public String getAuthenticationToken()
        {
            return this.webClientAuthenticationField;
        }

        /// <summary>
        /// Return the info in string format
        /// </summary>
        public override String ToString()
        {
            // ToString includes the authentication token verbatim, so any logged output carries
            // it.
            return "<WebClientAddressInfo address=\"" + this.webClientAddressField
                 + "\" Token=\"" + this.webClientAuthenticationField
                 + "\" /WebClientAddressInfo>\n";
        }
    }
}

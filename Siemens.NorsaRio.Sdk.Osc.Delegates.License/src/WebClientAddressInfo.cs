/*
 * Carries the web client address and the authentication token as the client reports them, both set
 * once by the constructor and read back through the two getters.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    public class WebClientAddressInfo
    {
        private String webClientAddressField;
        private String webClientAuthenticationField;

        /// <summary>
        /// The first parameter becomes the address and the second the token; both are stored as
        /// given, null included, with no checks.
        /// </summary>
        public WebClientAddressInfo(String address, String webClientAuthentication)
        {
            this.webClientAddressField = address;
            this.webClientAuthenticationField = webClientAuthentication;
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

        public override String ToString()
        {
            return "<WebClientAddressInfo address=\"" + this.webClientAddressField
                 + "\" Token=\"" + this.webClientAuthenticationField
                 + "\" /WebClientAddressInfo>\n";
        }
    }
}

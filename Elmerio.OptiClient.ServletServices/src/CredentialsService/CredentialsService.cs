/*
 * Answers the credentials service's two questions for the servlet provider. The login parameter is
 * built fresh on every read from the provider's current parameters. The security token is the
 * cookie string last stored through SetCookies. SetCookies also copies the connector's current
 * connection state into IsConnected, so the token and the connection flag change together.
 */
using Siemens.OptiClient.SharedServices;
using Elmerio.OptiClient.ServletServices.ServletConnector;

namespace Elmerio.OptiClient.ServletServices.CredentialsService
{
    /// <summary>
    /// Supplies the login data from the provider's parameters and, as security token, the session
    /// cookies of the servlet connector ("name:value;..."), which the connector passes on after each logon.
    /// </summary>
    internal class CredentialsService : Siemens.OptiClient.CredentialsService.CredentialsService
    {
        private readonly ServletServicesProvider m_provider;
        private readonly ServletConnectorService m_servletConnectorService;
        /// <summary>
        /// Starts as an empty string, so SecurityToken never returns null, even before the first
        /// SetCookies call.
        /// </summary>
        private string m_sCookies = string.Empty;

        internal CredentialsService(ServletServicesProvider provider, ServletConnectorService servletConnectorService)
            : base(provider, false)
        {
            m_provider = provider;
            m_servletConnectorService = servletConnectorService;
        }

        public override Siemens.OptiClient.CredentialsService.LoginParameter LoginParameter
        {
            get
            {
                SharedServicesParameters ssp = m_provider.Parameters;
                // A change in the provider's parameters shows up at the next read. With no
                // parameters yet, an empty LoginParameter is returned rather than null.
                if (ssp != null) return new Siemens.OptiClient.CredentialsService.LoginParameter(ssp.Connection.Userid, ssp.Connection.Password);
                return new Siemens.OptiClient.CredentialsService.LoginParameter();
            }
        }

        public override string SecurityToken
        {
            get { return m_sCookies; }
        }

        internal void SetCookies(string sCookies)
        {
            // A null cookie string is stored as an empty one, which keeps SecurityToken non-null.
            m_sCookies = sCookies ?? string.Empty;
            // IsConnected follows whatever the connector reports at this moment, rather than being
            // set to true.
            IsConnected = m_servletConnectorService.IsConnected;
        }
    }
}

using System.Web;
using Siemens.OptiClient.CredentialsService;
using Siemens.Symphonia.Services;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
    using Service = Siemens.Symphonia.Services.Service;

    /// <summary>
    /// Call Control address builder
    /// </summary>
    internal class CallControlWebAddressBuilder : AbstractWebAddressBuilder
    {

        /// <summary>
        /// Unique key name for call control address
        /// </summary>
        private static readonly string KEY = "Siemens.OptiClient.RemoteControlAdapter.CallControl";
        private static readonly string WEB_DIALOG_CAPTION = Siemens.Runtime.Lng.GetString("Siemens.OptiClient.Plugins.Action", "Siemens.OptiClient.WebHidden.Actions.CallControlAction.Text", "Call Control");


        /// <summary>
        /// address id for getWebAddress in CredentialsService
        /// </summary>
        private static readonly string ADDRESS_ID = "RulesService.RulesConfiguration";
        /// <summary>
        /// port id for getWebAddress in CredentialsService
        /// </summary>
        private static readonly string PORT_ID = "RulesService.RulesPort";

        /// <summary>
        /// Load address from Core components.onfig.xml and concatenates with a value is used for open CallControl application.
        /// </summary>
        internal override string getWebAddress()
        {
            // The host and port are read from separate credential entries; if either is null or
            // empty, nothing is appended.
            if (setBaseAddress(ADDRESS_ID) && setPort(PORT_ID))
            {
                // Appends with "+=", so a second call on the same instance repeats the address;
                // callers need a fresh builder per address. The token is URL-encoded because it
                // goes into a query string.
                accessAddress += baseAddress + ":" + port + "/tweb/portal/req?clickToDial&var=fusionmode:on&symauthstmt=" + HttpUtility.UrlEncode(Service.AuthenticationToken);
            }
            // Returns null when the lookup fails and nothing was appended before.
            return accessAddress;
        }

        internal override string getKey()
        {
            return KEY;
        }

        internal override string getBrowserControlCaption()
        {
            return WEB_DIALOG_CAPTION;
        }
    }
}

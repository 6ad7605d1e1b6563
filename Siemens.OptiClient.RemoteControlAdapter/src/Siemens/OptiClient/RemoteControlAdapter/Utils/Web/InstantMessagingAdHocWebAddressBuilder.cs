using System.Windows.Forms;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.Plugins;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
    /// <summary>
    /// Instant messaging address builder
    /// </summary>
    internal class InstantMessagingAdHocWebAddressBuilder : AbstractWebAddressBuilder
    {

        /// <summary>
        /// Unique key name for instant messaging address
        /// </summary>
        private static readonly string KEY = "Siemens.OptiClient.RemoteControlAdapter.InstantMessenger";

        /// <summary>
        /// address id for getWebAddress in CredentialsService
        /// </summary>
        private static readonly string ADDRESS_ID = "RulesService.RulesConfiguration";
        /// <summary>
        /// port id for getWebAddress in CredentialsService
        /// </summary>
        private static readonly string PORT_ID = "RulesService.RulesPort";

        private static readonly string WEB_DIALOG_CAPTION = "PridaLor Fusion";



        /// <summary>
        /// Load address from Core components.onfig.xml and concatenates with a value is used for open instant messaging application.
        /// </summary>
        internal override string getWebAddress()
        {

            // The same ADDRESS_ID and PORT_ID as the call control builder; only the query path
            // differs.
            if (setBaseAddress(ADDRESS_ID) && setPort(PORT_ID))
            {
                // Accumulates with "+=" like the call control builder, so reuse of an instance
                // duplicates the address. No authentication token is added here.
                accessAddress += baseAddress + ":" + port + "/tweb/portal/req?clickToIM";
            }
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

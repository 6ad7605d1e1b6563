using System;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.CredentialsService;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
    /// <summary>
    /// Should be parent for another address builders. Builds url address for specific Web Client function application and opens it in embed web browser.
    /// </summary>
    internal abstract class AbstractWebAddressBuilder
    {
        #region Private fields

        /// <summary>
        /// Base for the portal address builders: each subclass supplies the address, a unique key
        /// and a window caption.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");
        private CredentialsService.CredentialsService m_serviceCredentials;

        #endregion

        /// <summary>
        /// Common caption for PridaLor Fusion Web Proxy web brownser window
        /// </summary>
        protected static readonly string WEB_DIALOG_CAPTION_PROXY = "PridaLor Fusion Web Proxy";

        protected string baseAddress;
        protected string port;
        protected string accessAddress;

        abstract internal string getWebAddress();

 

        abstract internal string getKey();

        abstract internal string getBrowserControlCaption();

        internal AbstractWebAddressBuilder()
        {
            // The "as" cast leaves the service null if it is not registered, and the setters below
            // would then throw NullReferenceException.
            m_serviceCredentials = PluginManager.GetService(typeof(CredentialsService.CredentialsService)) as CredentialsService.CredentialsService;
        }

        /// <param name="key">Identifier id use for querying CredentialsService</param>
        protected bool setBaseAddress(string key)
        {
            // Stores the looked-up value even when it is empty, so baseAddress reflects the last
            // lookup.
            bool retVal = false;

            baseAddress = m_serviceCredentials.GetWebAccessAddress(key);
            if (false == String.IsNullOrEmpty(baseAddress)) retVal = true;

            return retVal;
        }

        /// <param name="key">Identifier id use for querying CredentialsService</param>
        protected bool setPort(string key)
        {
            // The port is read through the same address lookup as the base address, keyed by a
            // port entry id.
            bool retVal = false;

            port = m_serviceCredentials.GetWebAccessAddress(key);
            if (false == String.IsNullOrEmpty(port)) retVal = true;

            return retVal;
        }




    }
}

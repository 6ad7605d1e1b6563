/*
 * Stores where the rules service lives and builds its web address. With UseDefaultServer set, or
 * with no RulesView given, the host comes from the shared connection settings. Otherwise RulesView
 * is used, and the scheme comes from UseHttps unless the view already starts with one.
 */
using System;
using System.Web.Services;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SharedServices.Params
{
    public class Credentials : Parameter
    {
        private string m_sRulesView = string.Empty;
        /// <summary>
        /// The port is kept as text and defaults to 8443; UseHttps and UseDefaultServer both
        /// default to true.
        /// </summary>
        private string m_sRulesPort = "8443";
        private bool m_bUseHttps = true;
        private bool m_bUseDefaultServer = true;

        public Credentials() { }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/credentials/rulesview")]
        public string RulesView
        {
            get { return m_sRulesView; }
            set { m_sRulesView = value; }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/credentials/usedefaultserver")]
        public bool UseDefaultServer
        {
            get { return m_bUseDefaultServer; }
            set { m_bUseDefaultServer = value; }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/credentials/rulesport")]
        public string RulesPort
        {
            get { return m_sRulesPort; }
            set { m_sRulesPort = value; }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/credentials/usehttps")]
        public bool UseHttps
        {
            get { return m_bUseHttps; }
            set { m_bUseHttps = value; }
        }

        public string GetWebAccessAddressOfRulesService()
        {
            string sWebAccessAddress = string.Empty;

            if (m_bUseDefaultServer || string.IsNullOrEmpty(RulesView))
            {
                //get server.
                Plugins.IParameterService paramService = Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(Plugins.IParameterService)) as Plugins.IParameterService;
                SharedServicesParameters parameters = paramService.GetParameter(typeof(SharedServicesParameters)) as SharedServicesParameters;

                //make url.
                if (this.UseHttps)
                {
                    sWebAccessAddress = "https://";
                }
                else
                {
                    sWebAccessAddress = "http://";
                }
                sWebAccessAddress = sWebAccessAddress + parameters.Connection.Server;
                if (!string.IsNullOrEmpty(this.RulesPort))
                {
                    sWebAccessAddress = sWebAccessAddress + ":" + this.RulesPort;
                }
            }
            else
            {
                sWebAccessAddress = this.RulesView + ":" + this.RulesPort;

                if (!sWebAccessAddress.ToLowerInvariant().StartsWith("http"))
                {
                    if (this.UseHttps)
                    {
                        sWebAccessAddress = "https://" + sWebAccessAddress;
                    }
                    else
                    {
                        sWebAccessAddress = "http://" + sWebAccessAddress;
                    }
                }
            }
            return sWebAccessAddress;
        }
    }


}

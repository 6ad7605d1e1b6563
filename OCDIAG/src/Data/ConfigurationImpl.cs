namespace OCDIAG.Data
{
    using System.Collections.Generic;

    /// <summary>
    /// Root object serialized by XmlSerializer. Public get/set properties with concrete types are
    /// needed for the XML round trip.
    /// </summary>
    public class ConfigurationImpl : IConfiguration
    {
        private List<Provider> _Providers;
        private UIConfigImpl _UI;
        private CommonConfigImpl _Common;

        public CommonConfigImpl Common
        {
            get { return this._Common; }
            set { this._Common = value; }
        }

        public List<Provider> Providers
        {
            get { return this._Providers; }
            set { this._Providers = value; }
        }

        public UIConfigImpl UI
        {
            get { return this._UI; }
            set { this._UI = value; }
        }
    }
}

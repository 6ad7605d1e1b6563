namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Rules features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class RulesFeatureGroup
    {

        private bool setRulesField;

        private bool showRulesConfigurationWindowField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool setRules
        {
            get
            {
                return this.setRulesField;
            }
            set
            {
                this.setRulesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showRulesConfigurationWindow
        {
            get
            {
                return this.showRulesConfigurationWindowField;
            }
            set
            {
                this.showRulesConfigurationWindowField = value;
            }
        }

        public bool isSetRulesEnabled()
        {
            return this.setRulesField;
        }

        public bool isShowRulesConfigurationWindowEnabled()
        {
            return this.showRulesConfigurationWindowField;
        }
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Target features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class TargetFeatureGroup
    {

        private bool setPreferredTargetField;

        private bool showTargetConfigurationWindowField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool setPreferredTarget
        {
            get
            {
                return this.setPreferredTargetField;
            }
            set
            {
                this.setPreferredTargetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showTargetConfigurationWindow
        {
            get
            {
                return this.showTargetConfigurationWindowField;
            }
            set
            {
                this.showTargetConfigurationWindowField = value;
            }
        }

        public bool isSetPreferredTargetEnabled()
        {
            return this.setPreferredTargetField;
        }

        public bool isShowTargetConfigurationWindowEnabled()
        {
            return this.showTargetConfigurationWindowField;
        }
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The InstantMessaging features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class InstantMessagingFeatureGroup
    {

        private bool createIMSessionField;

        private bool alwaysChatableField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool createIMSession
        {
            get
            {
                return this.createIMSessionField;
            }
            set
            {
                this.createIMSessionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool alwaysChatable
        {
            get
            {
                return this.alwaysChatableField;
            }
            set
            {
                this.alwaysChatableField = value;
            }
        }

        public bool isCreateIMSessionEnabled()
        {
            return this.createIMSessionField;
        }

        public bool isAlwaysChatableEnabled()
        {
            return this.alwaysChatableField;
        }
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The CallControl features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class CallControlFeatureGroup
    {

        private bool showCallControlWindowField;

        private bool showVoiceMailAccessWindowField;

        private bool voiceMailIndicatorField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showCallControlWindow
        {
            get
            {
                return this.showCallControlWindowField;
            }
            set
            {
                this.showCallControlWindowField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showVoiceMailAccessWindow
        {
            get
            {
                return this.showVoiceMailAccessWindowField;
            }
            set
            {
                this.showVoiceMailAccessWindowField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool voiceMailIndicator
        {
            get
            {
                return this.voiceMailIndicatorField;
            }
            set
            {
                this.voiceMailIndicatorField = value;
            }
        }

        public bool isShowCallControlWindowEnabled()
        {
            return this.showCallControlWindowField;
        }

        public bool isShowVoiceMailAccessWindowEnabled()
        {
            return this.showVoiceMailAccessWindowField;
        }

        public bool isVoiceMailIndicatorEnabled()
        {
            return this.voiceMailIndicatorField;
        }
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Conference features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class ConferenceFeatureGroup
    {

        private bool createConferenceField;

        private bool showConferenceWindowField;

        private bool startAdhocConferenceField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool createConference
        {
            get
            {
                return this.createConferenceField;
            }
            set
            {
                this.createConferenceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showConferenceWindow
        {
            get
            {
                return this.showConferenceWindowField;
            }
            set
            {
                this.showConferenceWindowField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool startAdhocConference
        {
            get
            {
                return this.startAdhocConferenceField;
            }
            set
            {
                this.startAdhocConferenceField = value;
            }
        }

        public bool isCreateConferenceEnabled()
        {
            return this.createConferenceField;
        }

        public bool isShowConferenceWindowEnabled()
        {
            return this.showConferenceWindowField;
        }

        public bool isStartAdhocConferenceEnabled()
        {
            return this.startAdhocConferenceField;
        }
    }
}

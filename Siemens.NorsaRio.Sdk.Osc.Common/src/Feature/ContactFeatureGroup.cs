namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Contact features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class ContactFeatureGroup
    {

        private bool showContactListWindowField;

        private bool showTeamWindowField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showContactListWindow
        {
            get
            {
                return this.showContactListWindowField;
            }
            set
            {
                this.showContactListWindowField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showTeamWindow
        {
            get
            {
                return this.showTeamWindowField;
            }
            set
            {
                this.showTeamWindowField = value;
            }
        }

        public bool isShowContactListWindowEnabled()
        {
            return this.showContactListWindowField;
        }

        public bool isShowTeamWindowEnabled()
        {
            return this.showTeamWindowField;
        }
    }
}

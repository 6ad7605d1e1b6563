namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Pearl features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class PearlFeatureGroup
    {

        private bool showPearlField;

        private bool showHelpField;

        private bool showInfoField;

        private bool showErrorWarningField;

        private bool showUpdateField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showPearl
        {
            get
            {
                return this.showPearlField;
            }
            set
            {
                this.showPearlField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showHelp
        {
            get
            {
                return this.showHelpField;
            }
            set
            {
                this.showHelpField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showInfo
        {
            get
            {
                return this.showInfoField;
            }
            set
            {
                this.showInfoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showErrorWarning
        {
            get
            {
                return this.showErrorWarningField;
            }
            set
            {
                this.showErrorWarningField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showUpdate
        {
            get
            {
                return this.showUpdateField;
            }
            set
            {
                this.showUpdateField = value;
            }
        }

        public bool isShowPearlEnabled()
        {
            return this.showPearlField;
        }

        public bool isShowHelpEnabled()
        {
            return this.showHelpField;
        }

        public bool isShowInfonabled()
        {
            return this.showInfoField;
        }

        public bool isShowErrorWarningEnabled()
        {
            return this.showErrorWarningField;
        }

        public bool isShowUpdateEnabled()
        {
            return this.showUpdateField;
        }
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// The Journal features of the feature configuration, one attribute each; an attribute missing from
    /// the file means the feature is disabled.
    /// </summary>
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.siemens.com/Siemens.NorsaRio.Sdk.Osc.Common")]
    public partial class JournalFeatureGroup
    {

        private bool getJournalRecordsField;

        private bool journalIndicatorField;

        private bool showJournalWindowField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool getJournalRecords
        {
            get
            {
                return this.getJournalRecordsField;
            }
            set
            {
                this.getJournalRecordsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool journalIndicator
        {
            get
            {
                return this.journalIndicatorField;
            }
            set
            {
                this.journalIndicatorField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool showJournalWindow
        {
            get
            {
                return this.showJournalWindowField;
            }
            set
            {
                this.showJournalWindowField = value;
            }
        }

        public bool isGetJournalRecordsEnabled()
        {
            return this.getJournalRecordsField;
        }

        public bool isJournalIndicatorEnabled()
        {
            return this.journalIndicatorField;
        }

        public bool isShowJournalWindowEnabled()
        {
            return this.showJournalWindowField;
        }
    }
}

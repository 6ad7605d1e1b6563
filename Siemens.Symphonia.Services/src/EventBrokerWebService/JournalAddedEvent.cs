namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class JournalAddedEvent {
        
        private JFJournalRecord journalRecordField;

        private string[] recordIdsField;

        private string scopeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public JFJournalRecord journalRecord {
            get {
                return this.journalRecordField;
            }
            set {
                this.journalRecordField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("recordIds")]
        public string[] recordIds {
            get {
                return this.recordIdsField;
            }
            set {
                this.recordIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }
    }
}

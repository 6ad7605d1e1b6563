namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/journalfacade/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetJournalRecordListReply {
        
        private JFJournalRecord[] journalRecordListField;

        private int statusCodeField;

        private long lastModifiedField;

        [System.Xml.Serialization.XmlElementAttribute("journalRecordList")]
        public JFJournalRecord[] journalRecordList {
            get {
                return this.journalRecordListField;
            }
            set {
                this.journalRecordListField = value;
            }
        }

        public int statusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }

        public long lastModified {
            get {
                return this.lastModifiedField;
            }
            set {
                this.lastModifiedField = value;
            }
        }
    }
}

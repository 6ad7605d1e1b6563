namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/journalfacade/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetJournalRecordListRequest {
        
        private string deviceIDField;

        private long ifModifiedSinceField;

        private JFJournalFilter journalFilterField;

        private int maxResultsField;

        private string userIDField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string deviceID {
            get {
                return this.deviceIDField;
            }
            set {
                this.deviceIDField = value;
            }
        }

        public long ifModifiedSince {
            get {
                return this.ifModifiedSinceField;
            }
            set {
                this.ifModifiedSinceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public JFJournalFilter journalFilter {
            get {
                return this.journalFilterField;
            }
            set {
                this.journalFilterField = value;
            }
        }

        public int maxResults {
            get {
                return this.maxResultsField;
            }
            set {
                this.maxResultsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
    }
}

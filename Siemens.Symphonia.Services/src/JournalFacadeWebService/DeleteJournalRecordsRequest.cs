namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/journalfacade/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class DeleteJournalRecordsRequest {
        
        private string deviceAField;

        private string[] recordIdsField;

        private string userIdField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string deviceA {
            get {
                return this.deviceAField;
            }
            set {
                this.deviceAField = value;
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
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
    }
}

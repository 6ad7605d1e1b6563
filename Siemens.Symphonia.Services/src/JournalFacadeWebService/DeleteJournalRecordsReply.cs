namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/journalfacade/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class DeleteJournalRecordsReply {
        
        private JFDeleteJournalRecordsResponse jfDeleteJournalRecordsResponseField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public JFDeleteJournalRecordsResponse jfDeleteJournalRecordsResponse {
            get {
                return this.jfDeleteJournalRecordsResponseField;
            }
            set {
                this.jfDeleteJournalRecordsResponseField = value;
            }
        }
    }
}

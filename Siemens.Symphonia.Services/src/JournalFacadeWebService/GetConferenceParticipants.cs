namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/journalfacade/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetConferenceParticipants {
        
        private string conferenceIDField;

        private string userIDField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string conferenceID {
            get {
                return this.conferenceIDField;
            }
            set {
                this.conferenceIDField = value;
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

namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.example/conferencing/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class AddParticipantRequest {
        
        private string conferenceIdField;

        private ConferenceUserDTO participantField;

        private string requesterIdField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string conferenceId {
            get {
                return this.conferenceIdField;
            }
            set {
                this.conferenceIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConferenceUserDTO participant {
            get {
                return this.participantField;
            }
            set {
                this.participantField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string requesterId {
            get {
                return this.requesterIdField;
            }
            set {
                this.requesterIdField = value;
            }
        }
    }
}

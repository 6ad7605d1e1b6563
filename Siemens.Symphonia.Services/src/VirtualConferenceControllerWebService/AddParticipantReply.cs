namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class AddParticipantReply {
        
        private ConferenceUserDTO conferenceUserDTOField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConferenceUserDTO conferenceUserDTO {
            get {
                return this.conferenceUserDTOField;
            }
            set {
                this.conferenceUserDTOField = value;
            }
        }
    }
}

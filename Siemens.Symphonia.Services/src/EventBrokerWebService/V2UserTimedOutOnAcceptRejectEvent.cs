namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class V2UserTimedOutOnAcceptRejectEvent {
        
        private VirtualConferenceDTO virtualConferenceDTOField;

        private ConferenceUserDTO conferenceUserDTOField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VirtualConferenceDTO virtualConferenceDTO {
            get {
                return this.virtualConferenceDTOField;
            }
            set {
                this.virtualConferenceDTOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConferenceUserDTO conferenceUserDTO {
            get {
                return this.conferenceUserDTOField;
            }
            set {
                this.conferenceUserDTOField = value;
            }
        }

        public string conferenceID { get; set; }
        public ConferenceUserDTO conferenceUser { get; set; }
    }
}

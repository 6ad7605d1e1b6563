namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class VirtualConferenceDTO {
        
        private string idField;

        private ConferenceAttributeDTO conferenceAttributeField;

        private ConferenceUserDTO[] usersField;

        private VoiceConferenceDTO voiceConferenceField;

        private WebConferenceDTO webConferenceField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConferenceAttributeDTO conferenceAttribute {
            get {
                return this.conferenceAttributeField;
            }
            set {
                this.conferenceAttributeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("users")]
        public ConferenceUserDTO[] users {
            get {
                return this.usersField;
            }
            set {
                this.usersField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VoiceConferenceDTO voiceConference {
            get {
                return this.voiceConferenceField;
            }
            set {
                this.voiceConferenceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WebConferenceDTO webConference {
            get {
                return this.webConferenceField;
            }
            set {
                this.webConferenceField = value;
            }
        }
    }
}

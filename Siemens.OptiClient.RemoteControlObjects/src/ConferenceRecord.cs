namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceRecord {
        
        private VoiceConference voiceConferenceField;
        
        private WebConference webConferenceField;
        
        private ConferenceParticipant[] conferenceParticipantsField;
        
        private string conferenceIdField;
        
        private ConferenceAttributes conferenceAttributesField;
        
        public VoiceConference voiceConference {
            get {
                return this.voiceConferenceField;
            }
            set {
                this.voiceConferenceField = value;
            }
        }
        
        public WebConference webConference {
            get {
                return this.webConferenceField;
            }
            set {
                this.webConferenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("conferenceParticipants")]
        public ConferenceParticipant[] conferenceParticipants {
            get {
                return this.conferenceParticipantsField;
            }
            set {
                this.conferenceParticipantsField = value;
            }
        }
        
        public string conferenceId {
            get {
                return this.conferenceIdField;
            }
            set {
                this.conferenceIdField = value;
            }
        }
        
        public ConferenceAttributes conferenceAttributes {
            get {
                return this.conferenceAttributesField;
            }
            set {
                this.conferenceAttributesField = value;
            }
        }
    }
}

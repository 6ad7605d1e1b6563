namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class AddWebConferenceRequest {
        
        private int durationField;

        private string startDateTimeStringField;

        private int vccTypeField;

        private WebConferenceDTO webConferenceField;

        private string conferenceIdField;

        private string requesterIdField;

        public int duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string startDateTimeString {
            get {
                return this.startDateTimeStringField;
            }
            set {
                this.startDateTimeStringField = value;
            }
        }

        public int vccType {
            get {
                return this.vccTypeField;
            }
            set {
                this.vccTypeField = value;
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

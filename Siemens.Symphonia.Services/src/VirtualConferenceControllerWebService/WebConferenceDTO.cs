namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class WebConferenceDTO {
        
        private string webConferenceIdField;

        private string webConferenceUrlField;

        private string providerField;

        private string meetingSvcFQHNField;

        private int meetingSvcTypeField;

        private string authenticationIdField;

        private string authenticationPasswordField;

        private string startDatetimeInUTCField;

        private int durationField;

        private int stateField;

        private ConferenceStateDTO[] journalStateField;

        private int[] messageField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string webConferenceId {
            get {
                return this.webConferenceIdField;
            }
            set {
                this.webConferenceIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string webConferenceUrl {
            get {
                return this.webConferenceUrlField;
            }
            set {
                this.webConferenceUrlField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string provider {
            get {
                return this.providerField;
            }
            set {
                this.providerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string meetingSvcFQHN {
            get {
                return this.meetingSvcFQHNField;
            }
            set {
                this.meetingSvcFQHNField = value;
            }
        }

        public int meetingSvcType {
            get {
                return this.meetingSvcTypeField;
            }
            set {
                this.meetingSvcTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string authenticationId {
            get {
                return this.authenticationIdField;
            }
            set {
                this.authenticationIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string authenticationPassword {
            get {
                return this.authenticationPasswordField;
            }
            set {
                this.authenticationPasswordField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string startDatetimeInUTC {
            get {
                return this.startDatetimeInUTCField;
            }
            set {
                this.startDatetimeInUTCField = value;
            }
        }

        public int duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }

        public int state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }

        public ConferenceStateDTO[] journalState {
            get {
                return this.journalStateField;
            }
            set {
                this.journalStateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("message")]
        public int[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }

        public WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration { get; set; }
    }
}

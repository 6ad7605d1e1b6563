namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class VoiceConferenceDTO {
        
        private string bridgeNumberField;

        private string uriField;

        private string voiceConferencePinField;

        private int callOutModeField;

        private int stateField;

        private ConferenceStateDTO[] journalStateField;

        private bool isDialInField;

        private bool isDialOutField;

        private bool isMutedField;

        private bool mustRecordNameField;

        private int[] messageField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string bridgeNumber {
            get {
                return this.bridgeNumberField;
            }
            set {
                this.bridgeNumberField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string uri {
            get {
                return this.uriField;
            }
            set {
                this.uriField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string voiceConferencePin {
            get {
                return this.voiceConferencePinField;
            }
            set {
                this.voiceConferencePinField = value;
            }
        }

        public int callOutMode {
            get {
                return this.callOutModeField;
            }
            set {
                this.callOutModeField = value;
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

        public bool isDialIn {
            get {
                return this.isDialInField;
            }
            set {
                this.isDialInField = value;
            }
        }

        public bool isDialOut {
            get {
                return this.isDialOutField;
            }
            set {
                this.isDialOutField = value;
            }
        }

        public bool isMuted {
            get {
                return this.isMutedField;
            }
            set {
                this.isMutedField = value;
            }
        }

        public bool mustRecordName {
            get {
                return this.mustRecordNameField;
            }
            set {
                this.mustRecordNameField = value;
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
    }
}

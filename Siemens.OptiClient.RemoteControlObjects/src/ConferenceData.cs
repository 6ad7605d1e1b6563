namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceData {
        
        private Participant[] participantsField;
        
        private string conferenceIdField;
        
        private string titleField;
        
        private string pinField;
        
        private string webConferenceIdField;
        
        private string webConferencePasswordField;
        
        private string sourceIdField;
        
        private ConferenceStateServlet? webStateField;
        
        private int participantCountField;
        
        private ConferenceStateServlet? webConferenceStateField;
        
        private UserInfo creatorField;
        
        private BridgeNumbers bridgeNumbersField;
        
        private ConferenceRecurrenceInformation recurrenceInformationField;
        
        private bool? isModeratedField;
        
        private bool? nameRecordingRequestedField;
        
        private ConferenceStateServlet? stateField;
        
        private bool? videoEnabledField;
        
        [System.Xml.Serialization.XmlElementAttribute("participants")]
        public Participant[] participants {
            get {
                return this.participantsField;
            }
            set {
                this.participantsField = value;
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
        
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string pin {
            get {
                return this.pinField;
            }
            set {
                this.pinField = value;
            }
        }
        
        public string webConferenceId {
            get {
                return this.webConferenceIdField;
            }
            set {
                this.webConferenceIdField = value;
            }
        }
        
        public string webConferencePassword {
            get {
                return this.webConferencePasswordField;
            }
            set {
                this.webConferencePasswordField = value;
            }
        }
        
        public string sourceId {
            get {
                return this.sourceIdField;
            }
            set {
                this.sourceIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConferenceStateServlet? webState {
            get {
                return this.webStateField;
            }
            set {
                this.webStateField = value;
            }
        }
        
        public int participantCount {
            get {
                return this.participantCountField;
            }
            set {
                this.participantCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConferenceStateServlet? webConferenceState {
            get {
                return this.webConferenceStateField;
            }
            set {
                this.webConferenceStateField = value;
            }
        }
        
        public UserInfo creator {
            get {
                return this.creatorField;
            }
            set {
                this.creatorField = value;
            }
        }
        
        public BridgeNumbers bridgeNumbers {
            get {
                return this.bridgeNumbersField;
            }
            set {
                this.bridgeNumbersField = value;
            }
        }
        
        public ConferenceRecurrenceInformation recurrenceInformation {
            get {
                return this.recurrenceInformationField;
            }
            set {
                this.recurrenceInformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? isModerated {
            get {
                return this.isModeratedField;
            }
            set {
                this.isModeratedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? nameRecordingRequested {
            get {
                return this.nameRecordingRequestedField;
            }
            set {
                this.nameRecordingRequestedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConferenceStateServlet? state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public bool? videoEnabled {
            get {
                return this.videoEnabledField;
            }
            set {
                this.videoEnabledField = value;
            }
        }
    }
}

namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.example/conferencing/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ConferenceDataDTO {
        
        private int[] changeMaskField;

        private string conferenceIdField;

        private string subjectField;

        private string creatorField;

        private string sourceIdField;

        private int updateIdField;

        private int conferenceTypeField;

        private string creationDateField;

        private bool isModeratedField;

        private bool isAdHocField;

        private bool preventEmailNotificationField;

        private int countField;

        private string localeField;

        private string startTimeField;

        private string endTimeField;

        private string terminationTimerField;

        private KeyValuePair[] propertiesField;

        private string[] resourceURLField;

        private ConferenceUserDTO[] usersField;

        private RecurrenceInformationDTO recurrenceInfoField;

        private VoiceDataDTO voiceDataField;

        private WebDataDTO webDataField;

        private VideoDataDTO videoDataField;

        [System.Xml.Serialization.XmlElementAttribute("changeMask")]
        public int[] changeMask {
            get {
                return this.changeMaskField;
            }
            set {
                this.changeMaskField = value;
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
        public string subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string creator {
            get {
                return this.creatorField;
            }
            set {
                this.creatorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sourceId {
            get {
                return this.sourceIdField;
            }
            set {
                this.sourceIdField = value;
            }
        }

        public int updateId {
            get {
                return this.updateIdField;
            }
            set {
                this.updateIdField = value;
            }
        }

        public int conferenceType {
            get {
                return this.conferenceTypeField;
            }
            set {
                this.conferenceTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string creationDate {
            get {
                return this.creationDateField;
            }
            set {
                this.creationDateField = value;
            }
        }

        public bool isModerated {
            get {
                return this.isModeratedField;
            }
            set {
                this.isModeratedField = value;
            }
        }

        public bool isAdHoc {
            get {
                return this.isAdHocField;
            }
            set {
                this.isAdHocField = value;
            }
        }

        public bool preventEmailNotification {
            get {
                return this.preventEmailNotificationField;
            }
            set {
                this.preventEmailNotificationField = value;
            }
        }

        public int count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string locale {
            get {
                return this.localeField;
            }
            set {
                this.localeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string endTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string terminationTimer {
            get {
                return this.terminationTimerField;
            }
            set {
                this.terminationTimerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("properties")]
        public KeyValuePair[] properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("resourceURL")]
        public string[] resourceURL {
            get {
                return this.resourceURLField;
            }
            set {
                this.resourceURLField = value;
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
        public RecurrenceInformationDTO recurrenceInfo {
            get {
                return this.recurrenceInfoField;
            }
            set {
                this.recurrenceInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VoiceDataDTO voiceData {
            get {
                return this.voiceDataField;
            }
            set {
                this.voiceDataField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WebDataDTO webData {
            get {
                return this.webDataField;
            }
            set {
                this.webDataField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public VideoDataDTO videoData {
            get {
                return this.videoDataField;
            }
            set {
                this.videoDataField = value;
            }
        }
    }
}

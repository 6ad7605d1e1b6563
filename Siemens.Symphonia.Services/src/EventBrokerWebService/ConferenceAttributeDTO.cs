namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ConferenceAttributeDTO {
        
        private string titleField;

        private string descriptionField;

        private string creatorField;

        private string sourceIdField;

        private string startTimeInUTCField;

        private int durationField;

        private int countField;

        private bool adhocField;

        private bool isLockedField;

        private bool leaderActivationEnabledField;

        private bool preventEmailNotificationField;

        private string[] resourceURLField;

        private int vccTypeField;

        private int[] messageField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string startTimeInUTC {
            get {
                return this.startTimeInUTCField;
            }
            set {
                this.startTimeInUTCField = value;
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

        public int count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }

        public bool adhoc {
            get {
                return this.adhocField;
            }
            set {
                this.adhocField = value;
            }
        }

        public bool isLocked {
            get {
                return this.isLockedField;
            }
            set {
                this.isLockedField = value;
            }
        }

        public bool leaderActivationEnabled {
            get {
                return this.leaderActivationEnabledField;
            }
            set {
                this.leaderActivationEnabledField = value;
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

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string[] resourceURL {
            get {
                return this.resourceURLField;
            }
            set {
                this.resourceURLField = value;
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

namespace Siemens.Symphonia.Services.TellMeWhenWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/tmw/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ObservationData {
        
        private ObservationId observationIdField;

        private ObservingUser observingUserField;

        private ObservedUser observedUserField;

        private ObservedUserState observedUserStateField;

        private ObservedMediaState observedMediaStateField;

        private NotificationType notificationTypeField;

        private ExpiryTime expiryTimeField;

        private string expiryDateTimeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObservationId observationId {
            get {
                return this.observationIdField;
            }
            set {
                this.observationIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObservingUser observingUser {
            get {
                return this.observingUserField;
            }
            set {
                this.observingUserField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObservedUser observedUser {
            get {
                return this.observedUserField;
            }
            set {
                this.observedUserField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObservedUserState observedUserState {
            get {
                return this.observedUserStateField;
            }
            set {
                this.observedUserStateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ObservedMediaState observedMediaState {
            get {
                return this.observedMediaStateField;
            }
            set {
                this.observedMediaStateField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public NotificationType notificationType {
            get {
                return this.notificationTypeField;
            }
            set {
                this.notificationTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ExpiryTime expiryTime {
            get {
                return this.expiryTimeField;
            }
            set {
                this.expiryTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string expiryDateTime {
            get {
                return this.expiryDateTimeField;
            }
            set {
                this.expiryDateTimeField = value;
            }
        }

        public string mailBody { get; set; }
        public string mailSubject { get; set; }
    }
}

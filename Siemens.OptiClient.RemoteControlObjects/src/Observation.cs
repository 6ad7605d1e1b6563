namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Observation {
        
        private string observatioIdField;
        
        private User userField;
        
        private NotificationType notificationTypeField;
        
        private int userPresenceField;
        
        private PresenceMediaStatus mediaPresenceField;
        
        private string expiryDateField;
        
        public string observatioId {
            get {
                return this.observatioIdField;
            }
            set {
                this.observatioIdField = value;
            }
        }
        
        public User user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public NotificationType notificationType {
            get {
                return this.notificationTypeField;
            }
            set {
                this.notificationTypeField = value;
            }
        }
        
        public int userPresence {
            get {
                return this.userPresenceField;
            }
            set {
                this.userPresenceField = value;
            }
        }
        
        public PresenceMediaStatus mediaPresence {
            get {
                return this.mediaPresenceField;
            }
            set {
                this.mediaPresenceField = value;
            }
        }
        
        public string expiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceParticipant {
        
        private string dialOutField;
        
        private bool isDialInField;
        
        private string emailAddressField;
        
        private string userIdField;
        
        private string webConferenceUrlField;
        
        private string displayNameField;
        
        private string locationField;
        
        private ParticipantRole roleField;
        
        private ParticipantType typeField;
        
        private string pinField;
        
        public string dialOut {
            get {
                return this.dialOutField;
            }
            set {
                this.dialOutField = value;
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
        
        public string emailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        public string webConferenceUrl {
            get {
                return this.webConferenceUrlField;
            }
            set {
                this.webConferenceUrlField = value;
            }
        }
        
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        public string location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        public ParticipantRole role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        public ParticipantType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
    }
}

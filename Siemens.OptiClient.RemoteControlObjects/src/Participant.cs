namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Participant {
        
        private string emailField;
        
        private bool isModeratorField;
        
        private string addressField;
        
        private bool dialInField;
        
        private string webUserLinkField;
        
        private string webUserWebLinkField;
        
        private UserInfo userField;
        
        private ConferenceCallState stateField;
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public bool isModerator {
            get {
                return this.isModeratorField;
            }
            set {
                this.isModeratorField = value;
            }
        }
        
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        public bool dialIn {
            get {
                return this.dialInField;
            }
            set {
                this.dialInField = value;
            }
        }
        
        public string webUserLink {
            get {
                return this.webUserLinkField;
            }
            set {
                this.webUserLinkField = value;
            }
        }
        
        public string webUserWebLink {
            get {
                return this.webUserWebLinkField;
            }
            set {
                this.webUserWebLinkField = value;
            }
        }
        
        public UserInfo user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        public ConferenceCallState state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
    }
}

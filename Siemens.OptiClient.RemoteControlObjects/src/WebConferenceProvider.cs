namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class WebConferenceProvider {
        
        private int providerTypeField;
        
        private string providerIdField;
        
        private string displayNameField;
        
        private string versionField;
        
        private bool enabledField;
        
        private string fullyQualifiedHostNameField;
        
        private string authIdField;
        
        private string authPwdField;
        
        public int providerType {
            get {
                return this.providerTypeField;
            }
            set {
                this.providerTypeField = value;
            }
        }
        
        public string providerId {
            get {
                return this.providerIdField;
            }
            set {
                this.providerIdField = value;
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
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        public string fullyQualifiedHostName {
            get {
                return this.fullyQualifiedHostNameField;
            }
            set {
                this.fullyQualifiedHostNameField = value;
            }
        }
        
        public string authId {
            get {
                return this.authIdField;
            }
            set {
                this.authIdField = value;
            }
        }
        
        public string authPwd {
            get {
                return this.authPwdField;
            }
            set {
                this.authPwdField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class WebConference {
        
        private string providerNameField;
        
        private int providerTypeField;
        
        private string urlField;
        
        private string fqhnField;
        
        private string hostUrlField;
        
        private string authIdField;
        
        private string authPwdField;
        
        public string providerName {
            get {
                return this.providerNameField;
            }
            set {
                this.providerNameField = value;
            }
        }
        
        public int providerType {
            get {
                return this.providerTypeField;
            }
            set {
                this.providerTypeField = value;
            }
        }
        
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        public string fqhn {
            get {
                return this.fqhnField;
            }
            set {
                this.fqhnField = value;
            }
        }
        
        public string hostUrl {
            get {
                return this.hostUrlField;
            }
            set {
                this.hostUrlField = value;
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

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class User {
        
        private string displayNameField;
        
        private string userIDField;
        
        private string mailAddressField;
        
        private string imAddressField;
        
        private string onsField;
        
        public string displayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        public string userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }
        
        public string mailAddress {
            get {
                return this.mailAddressField;
            }
            set {
                this.mailAddressField = value;
            }
        }
        
        public string imAddress {
            get {
                return this.imAddressField;
            }
            set {
                this.imAddressField = value;
            }
        }
        
        public string ons {
            get {
                return this.onsField;
            }
            set {
                this.onsField = value;
            }
        }
    }
}

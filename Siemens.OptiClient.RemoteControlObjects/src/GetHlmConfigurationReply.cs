namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetHlmConfigurationReply : LicenseReply {
        
        private string claAddressField;
        
        private int claPortField;
        
        private string passwordField;
        
        private int timeoutField;
        
        private int attemptsField;
        
        public string claAddress {
            get {
                return this.claAddressField;
            }
            set {
                this.claAddressField = value;
            }
        }
        
        public int claPort {
            get {
                return this.claPortField;
            }
            set {
                this.claPortField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public int timeout {
            get {
                return this.timeoutField;
            }
            set {
                this.timeoutField = value;
            }
        }
        
        public int attempts {
            get {
                return this.attemptsField;
            }
            set {
                this.attemptsField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailAddress))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FaxAddress))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhoneAddress))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SipAddress))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Communication {
        
        private string nameField;
        
        private string valueField;
        
        private string normalizedValueField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string normalizedValue {
            get {
                return this.normalizedValueField;
            }
            set {
                this.normalizedValueField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class BridgeNumbers {
        
        private string tollField;
        
        private string tollfreeField;
        
        private string otherField;
        
        public string toll {
            get {
                return this.tollField;
            }
            set {
                this.tollField = value;
            }
        }
        
        public string tollfree {
            get {
                return this.tollfreeField;
            }
            set {
                this.tollfreeField = value;
            }
        }
        
        public string other {
            get {
                return this.otherField;
            }
            set {
                this.otherField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class PreferredTarget {
        
        private string idFieldField;
        
        private bool isDeviceFieldField;
        
        public string idField {
            get {
                return this.idFieldField;
            }
            set {
                this.idFieldField = value;
            }
        }
        
        public bool isDeviceField {
            get {
                return this.isDeviceFieldField;
            }
            set {
                this.isDeviceFieldField = value;
            }
        }
    }
}

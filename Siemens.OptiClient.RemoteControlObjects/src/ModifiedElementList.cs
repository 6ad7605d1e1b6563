namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ModifiedElementList {
        
        private ModifiedElement[] modifiedElementsField;
        
        private long timerangeField;
        
        [System.Xml.Serialization.XmlElementAttribute("modifiedElements")]
        public ModifiedElement[] modifiedElements {
            get {
                return this.modifiedElementsField;
            }
            set {
                this.modifiedElementsField = value;
            }
        }
        
        public long timerange {
            get {
                return this.timerangeField;
            }
            set {
                this.timerangeField = value;
            }
        }
    }
}

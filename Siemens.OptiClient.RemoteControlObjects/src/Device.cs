namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Device {
        
        private DeviceType typeField;
        
        private DeviceSubType subTypeField;
        
        private string idField;
        
        private string nameField;
        
        private string numberField;
        
        private int rnaTimeoutField;
        
        private bool isReadOnlyField;
        
        private bool isONSField;
        
        public DeviceType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public DeviceSubType subType {
            get {
                return this.subTypeField;
            }
            set {
                this.subTypeField = value;
            }
        }
        
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        public int rnaTimeout {
            get {
                return this.rnaTimeoutField;
            }
            set {
                this.rnaTimeoutField = value;
            }
        }
        
        public bool isReadOnly {
            get {
                return this.isReadOnlyField;
            }
            set {
                this.isReadOnlyField = value;
            }
        }
        
        public bool isONS {
            get {
                return this.isONSField;
            }
            set {
                this.isONSField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Targets {
        
        private Device[] devicesField;
        
        private DeviceList[] deviceListsField;
        
        private PreferredTarget incomingTargetField;
        
        private PreferredTarget outgoingTargetField;
        
        [System.Xml.Serialization.XmlElementAttribute("devices")]
        public Device[] devices {
            get {
                return this.devicesField;
            }
            set {
                this.devicesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("deviceLists")]
        public DeviceList[] deviceLists {
            get {
                return this.deviceListsField;
            }
            set {
                this.deviceListsField = value;
            }
        }
        
        public PreferredTarget incomingTarget {
            get {
                return this.incomingTargetField;
            }
            set {
                this.incomingTargetField = value;
            }
        }
        
        public PreferredTarget outgoingTarget {
            get {
                return this.outgoingTargetField;
            }
            set {
                this.outgoingTargetField = value;
            }
        }
    }
}

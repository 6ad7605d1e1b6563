namespace Siemens.Symphonia.Services.UserWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/userservice/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class DeviceListDTO {
        
        private DeviceDTO[] devListField;

        private NamedDeviceListDTO[] namedDeviceListsField;

        private string preferredNamedDeviceListIdField;

        private TargetDTO preferredTargetField;

        private TargetDTO preferredOutgoingTargetField;

        [System.Xml.Serialization.XmlElementAttribute("devList")]
        public DeviceDTO[] devList {
            get {
                return this.devListField;
            }
            set {
                this.devListField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("namedDeviceLists")]
        public NamedDeviceListDTO[] namedDeviceLists {
            get {
                return this.namedDeviceListsField;
            }
            set {
                this.namedDeviceListsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string preferredNamedDeviceListId {
            get {
                return this.preferredNamedDeviceListIdField;
            }
            set {
                this.preferredNamedDeviceListIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TargetDTO preferredTarget {
            get {
                return this.preferredTargetField;
            }
            set {
                this.preferredTargetField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TargetDTO preferredOutgoingTarget {
            get {
                return this.preferredOutgoingTargetField;
            }
            set {
                this.preferredOutgoingTargetField = value;
            }
        }
    }
}

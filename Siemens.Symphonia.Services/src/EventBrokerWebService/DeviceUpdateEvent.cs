namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class DeviceUpdateEvent {
        
        private DeviceDTO deviceDTOField;

        private UserIdentityDTO userIdentityDTOField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public DeviceDTO deviceDTO {
            get {
                return this.deviceDTOField;
            }
            set {
                this.deviceDTOField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIdentityDTO userIdentityDTO {
            get {
                return this.userIdentityDTOField;
            }
            set {
                this.userIdentityDTOField = value;
            }
        }
    }
}

namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class PreferredTargetChangeEvent {
        
        private TargetDTO preferredTargetField;

        private UserIdentityDTO userIdentityDTOField;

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

namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class CreateWebConferenceUserRequest {
        
        private string requesterIdField;

        private WebConferenceConnectorConfigurationDTO webConferenceConnectorConfigurationField;

        private WebConferenceUserDTO webConferenceUserField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string requesterId {
            get {
                return this.requesterIdField;
            }
            set {
                this.requesterIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WebConferenceConnectorConfigurationDTO webConferenceConnectorConfiguration {
            get {
                return this.webConferenceConnectorConfigurationField;
            }
            set {
                this.webConferenceConnectorConfigurationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public WebConferenceUserDTO webConferenceUser {
            get {
                return this.webConferenceUserField;
            }
            set {
                this.webConferenceUserField = value;
            }
        }
    }
}

namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.example/conferencing/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class DeviceHandoverRequest {
        
        private string conferenceIdField;

        private string userIdField;

        private string newDeviceField;

        private string requesterIdField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string conferenceId {
            get {
                return this.conferenceIdField;
            }
            set {
                this.conferenceIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string newDevice {
            get {
                return this.newDeviceField;
            }
            set {
                this.newDeviceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string requesterId {
            get {
                return this.requesterIdField;
            }
            set {
                this.requesterIdField = value;
            }
        }
    }
}

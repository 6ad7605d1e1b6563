namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class CreateMediaPresenceBasedObservationRequest : Request {
        
        private string expiryDateField;
        
        private NotificationType notificationTypeField;
        
        private string mailBodyField;
        
        private string mailSubjectField;
        
        private PresenceMediaStatus mediaPresenceStateToEnterField;
        
        private Address addressField;
        
        public string expiryDate {
            get {
                return this.expiryDateField;
            }
            set {
                this.expiryDateField = value;
            }
        }
        
        public NotificationType notificationType {
            get {
                return this.notificationTypeField;
            }
            set {
                this.notificationTypeField = value;
            }
        }
        
        public string mailBody {
            get {
                return this.mailBodyField;
            }
            set {
                this.mailBodyField = value;
            }
        }
        
        public string mailSubject {
            get {
                return this.mailSubjectField;
            }
            set {
                this.mailSubjectField = value;
            }
        }
        
        public PresenceMediaStatus mediaPresenceStateToEnter {
            get {
                return this.mediaPresenceStateToEnterField;
            }
            set {
                this.mediaPresenceStateToEnterField = value;
            }
        }
        
        public Address address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }
}

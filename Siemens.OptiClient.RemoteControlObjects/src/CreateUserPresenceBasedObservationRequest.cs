namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class CreateUserPresenceBasedObservationRequest : Request {
        
        private string expiryDateField;
        
        private NotificationType notificationTypeField;
        
        private string mailSubjectField;
        
        private string mailBodyField;
        
        private int userPresenceStateToEnterField;
        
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
        
        public string mailSubject {
            get {
                return this.mailSubjectField;
            }
            set {
                this.mailSubjectField = value;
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
        
        public int userPresenceStateToEnter {
            get {
                return this.userPresenceStateToEnterField;
            }
            set {
                this.userPresenceStateToEnterField = value;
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

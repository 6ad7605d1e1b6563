namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.example/conferencing/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetConferenceNotificationLocalizedRequest {
        
        private string conferenceIdField;

        private string[] localesField;

        private int[] mediaTypesField;

        private int notificationTypeField;

        private int triggerTypeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string conferenceId {
            get {
                return this.conferenceIdField;
            }
            set {
                this.conferenceIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("locales")]
        public string[] locales {
            get {
                return this.localesField;
            }
            set {
                this.localesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("mediaTypes")]
        public int[] mediaTypes {
            get {
                return this.mediaTypesField;
            }
            set {
                this.mediaTypesField = value;
            }
        }

        public int notificationType {
            get {
                return this.notificationTypeField;
            }
            set {
                this.notificationTypeField = value;
            }
        }

        public int triggerType {
            get {
                return this.triggerTypeField;
            }
            set {
                this.triggerTypeField = value;
            }
        }
    }
}

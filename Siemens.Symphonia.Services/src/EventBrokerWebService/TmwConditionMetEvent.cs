namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class TmwConditionMetEvent {
        
        private string eventCauseField;

        private string observationIdField;

        private string observedUserField;

        private string observingUserField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string eventCause {
            get {
                return this.eventCauseField;
            }
            set {
                this.eventCauseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string observationId {
            get {
                return this.observationIdField;
            }
            set {
                this.observationIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string observedUser {
            get {
                return this.observedUserField;
            }
            set {
                this.observedUserField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string observingUser {
            get {
                return this.observingUserField;
            }
            set {
                this.observingUserField = value;
            }
        }
    }
}

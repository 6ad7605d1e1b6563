namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ObservationCreatedEvent : AbstractObservationEvent {
        
        private string observationIdField;
        
        private User observedUserField;
        
        public string observationId {
            get {
                return this.observationIdField;
            }
            set {
                this.observationIdField = value;
            }
        }
        
        public User observedUser {
            get {
                return this.observedUserField;
            }
            set {
                this.observedUserField = value;
            }
        }
    }
}

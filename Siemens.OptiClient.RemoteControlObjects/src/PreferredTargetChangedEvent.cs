namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class PreferredTargetChangedEvent : TargetEvent {
        
        private PreferredTarget outgoingTargetField;
        
        private PreferredTarget incomingTargetField;
        
        public PreferredTarget outgoingTarget {
            get {
                return this.outgoingTargetField;
            }
            set {
                this.outgoingTargetField = value;
            }
        }
        
        public PreferredTarget incomingTarget {
            get {
                return this.incomingTargetField;
            }
            set {
                this.incomingTargetField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class CallInformationEvent : EndpointEvent {
        
        private string causeField;
        
        private CallParty calledPartyField;
        
        private CallParty callingPartyField;
        
        public string cause {
            get {
                return this.causeField;
            }
            set {
                this.causeField = value;
            }
        }
        
        public CallParty calledParty {
            get {
                return this.calledPartyField;
            }
            set {
                this.calledPartyField = value;
            }
        }
        
        public CallParty callingParty {
            get {
                return this.callingPartyField;
            }
            set {
                this.callingPartyField = value;
            }
        }
    }
}

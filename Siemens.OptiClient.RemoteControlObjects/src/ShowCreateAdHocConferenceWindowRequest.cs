namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ShowCreateAdHocConferenceWindowRequest : Request {
        
        private ConferenceParticipant[] participantsField;
        
        private bool tryWithoutWindowField;
        
        [System.Xml.Serialization.XmlElementAttribute("participants")]
        public ConferenceParticipant[] participants {
            get {
                return this.participantsField;
            }
            set {
                this.participantsField = value;
            }
        }
        
        public bool tryWithoutWindow {
            get {
                return this.tryWithoutWindowField;
            }
            set {
                this.tryWithoutWindowField = value;
            }
        }
    }
}

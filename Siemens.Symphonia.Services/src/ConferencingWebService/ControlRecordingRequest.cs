namespace Siemens.Symphonia.Services.ConferencingWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.example/conferencing/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ControlRecordingRequest {
        
        private string conferenceIdField;

        private int mediaTypeField;

        private int commandField;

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

        public int mediaType {
            get {
                return this.mediaTypeField;
            }
            set {
                this.mediaTypeField = value;
            }
        }

        public int command {
            get {
                return this.commandField;
            }
            set {
                this.commandField = value;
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

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class CreateAppShareReply : Reply {
        
        private string faultStringField;
        
        private string guidField;
        
        private string statusCodeField;
        
        private string statusMessageField;
        
        private string webClientURLField;
        
        private string masterURLField;
        
        private string participantURLField;
        
        private string cachedMasterURLField;
        
        private string cachedParticipantURLField;
        
        public string faultString {
            get {
                return this.faultStringField;
            }
            set {
                this.faultStringField = value;
            }
        }
        
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public string statusCode {
            get {
                return this.statusCodeField;
            }
            set {
                this.statusCodeField = value;
            }
        }
        
        public string statusMessage {
            get {
                return this.statusMessageField;
            }
            set {
                this.statusMessageField = value;
            }
        }
        
        public string webClientURL {
            get {
                return this.webClientURLField;
            }
            set {
                this.webClientURLField = value;
            }
        }
        
        public string masterURL {
            get {
                return this.masterURLField;
            }
            set {
                this.masterURLField = value;
            }
        }
        
        public string participantURL {
            get {
                return this.participantURLField;
            }
            set {
                this.participantURLField = value;
            }
        }
        
        public string cachedMasterURL {
            get {
                return this.cachedMasterURLField;
            }
            set {
                this.cachedMasterURLField = value;
            }
        }
        
        public string cachedParticipantURL {
            get {
                return this.cachedParticipantURLField;
            }
            set {
                this.cachedParticipantURLField = value;
            }
        }
    }
}

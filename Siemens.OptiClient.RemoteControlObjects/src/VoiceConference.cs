namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class VoiceConference {
        
        private ConferenceState stateField;
        
        private CallOutMode callOutModeField;
        
        private string bridgeNumberField;
        
        private bool mustRecordNameField;
        
        private string pinField;
        
        public ConferenceState state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public CallOutMode callOutMode {
            get {
                return this.callOutModeField;
            }
            set {
                this.callOutModeField = value;
            }
        }
        
        public string bridgeNumber {
            get {
                return this.bridgeNumberField;
            }
            set {
                this.bridgeNumberField = value;
            }
        }
        
        public bool mustRecordName {
            get {
                return this.mustRecordNameField;
            }
            set {
                this.mustRecordNameField = value;
            }
        }
        
        public string pin {
            get {
                return this.pinField;
            }
            set {
                this.pinField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class JournalRecord {
        
        private string callGroupIdField;
        
        private string callIdField;
        
        private CallType callTypeField;
        
        private string createdTimeField;
        
        private string deviceAField;
        
        private string deviceBField;
        
        private string deviceCField;
        
        private CallDirection directionField;
        
        private string durationField;
        
        private string recordIdField;
        
        private string intDevBField;
        
        private string intDevCField;
        
        private CallerInfo[] callerInfoBField;
        
        private CallerInfo[] callerInfoCField;
        
        public string callGroupId {
            get {
                return this.callGroupIdField;
            }
            set {
                this.callGroupIdField = value;
            }
        }
        
        public string callId {
            get {
                return this.callIdField;
            }
            set {
                this.callIdField = value;
            }
        }
        
        public CallType callType {
            get {
                return this.callTypeField;
            }
            set {
                this.callTypeField = value;
            }
        }
        
        public string createdTime {
            get {
                return this.createdTimeField;
            }
            set {
                this.createdTimeField = value;
            }
        }
        
        public string deviceA {
            get {
                return this.deviceAField;
            }
            set {
                this.deviceAField = value;
            }
        }
        
        public string deviceB {
            get {
                return this.deviceBField;
            }
            set {
                this.deviceBField = value;
            }
        }
        
        public string deviceC {
            get {
                return this.deviceCField;
            }
            set {
                this.deviceCField = value;
            }
        }
        
        public CallDirection direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
        
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public string recordId {
            get {
                return this.recordIdField;
            }
            set {
                this.recordIdField = value;
            }
        }
        
        public string intDevB {
            get {
                return this.intDevBField;
            }
            set {
                this.intDevBField = value;
            }
        }
        
        public string intDevC {
            get {
                return this.intDevCField;
            }
            set {
                this.intDevCField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("callerInfoB")]
        public CallerInfo[] callerInfoB {
            get {
                return this.callerInfoBField;
            }
            set {
                this.callerInfoBField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("callerInfoC")]
        public CallerInfo[] callerInfoC {
            get {
                return this.callerInfoCField;
            }
            set {
                this.callerInfoCField = value;
            }
        }
    }
}

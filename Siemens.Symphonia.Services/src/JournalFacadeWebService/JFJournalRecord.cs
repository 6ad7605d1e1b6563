namespace Siemens.Symphonia.Services.JournalFacadeWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/journalfacade/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class JFJournalRecord {
        
        private string recordIdField;

        private string createdTimeField;

        private JFDirection directionField;

        private string durationField;

        private string intDevBField;

        private string deviceBField;

        private JFCallerInfo[] callerInfoBField;

        private JFCallType callTypeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string recordId {
            get {
                return this.recordIdField;
            }
            set {
                this.recordIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string createdTime {
            get {
                return this.createdTimeField;
            }
            set {
                this.createdTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public JFDirection direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string intDevB {
            get {
                return this.intDevBField;
            }
            set {
                this.intDevBField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string deviceB {
            get {
                return this.deviceBField;
            }
            set {
                this.deviceBField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("callerInfoB")]
        public JFCallerInfo[] callerInfoB {
            get {
                return this.callerInfoBField;
            }
            set {
                this.callerInfoBField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public JFCallType callType {
            get {
                return this.callTypeField;
            }
            set {
                this.callTypeField = value;
            }
        }
    }
}

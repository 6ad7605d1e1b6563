namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class ConferenceAttributes {
        
        private string titleField;
        
        private string conferenceIdField;
        
        private string descriptionField;
        
        private string startTimeField;
        
        private int durationField;
        
        private bool isLeaderActivatedField;
        
        private bool isAdHocField;
        
        private bool sendEmailField;
        
        private ConferenceOccurence occurenceField;
        
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string conferenceId {
            get {
                return this.conferenceIdField;
            }
            set {
                this.conferenceIdField = value;
            }
        }
        
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public string startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
        
        public int duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public bool isLeaderActivated {
            get {
                return this.isLeaderActivatedField;
            }
            set {
                this.isLeaderActivatedField = value;
            }
        }
        
        public bool isAdHoc {
            get {
                return this.isAdHocField;
            }
            set {
                this.isAdHocField = value;
            }
        }
        
        public bool sendEmail {
            get {
                return this.sendEmailField;
            }
            set {
                this.sendEmailField = value;
            }
        }
        
        public ConferenceOccurence occurence {
            get {
                return this.occurenceField;
            }
            set {
                this.occurenceField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public class Line {
        
        private string idField;
        
        private LineConditions[] lineConditionsField;
        
        private LineModes[] lineModesField;
        
        private string displayNameField;
        
        private string onsIdField;
        
        private LineState stateField;
        
        private string stateTextField;
        
        private MediaTypes[] supportedMediaTypesField;
        
        private string[] supportedProtocolsField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineConditions")]
        public LineConditions[] LineConditions {
            get {
                return this.lineConditionsField;
            }
            set {
                this.lineConditionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("LineModes")]
        public LineModes[] LineModes {
            get {
                return this.lineModesField;
            }
            set {
                this.lineModesField = value;
            }
        }
        
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        public string OnsId {
            get {
                return this.onsIdField;
            }
            set {
                this.onsIdField = value;
            }
        }
        
        public LineState State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string StateText {
            get {
                return this.stateTextField;
            }
            set {
                this.stateTextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SupportedMediaTypes")]
        public MediaTypes[] SupportedMediaTypes {
            get {
                return this.supportedMediaTypesField;
            }
            set {
                this.supportedMediaTypesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SupportedProtocols")]
        public string[] SupportedProtocols {
            get {
                return this.supportedProtocolsField;
            }
            set {
                this.supportedProtocolsField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ConnectionEvent : BComEvent {
        
        private Property[] featuresField;
        
        private string connectionIdField;
        
        private CallParty calledField;
        
        private CallParty callingField;
        
        private CallParty divertedFromField;
        
        private Property[] propertiesField;
        
        private ConnectionEventType eventTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute("features")]
        public Property[] features {
            get {
                return this.featuresField;
            }
            set {
                this.featuresField = value;
            }
        }
        
        public string connectionId {
            get {
                return this.connectionIdField;
            }
            set {
                this.connectionIdField = value;
            }
        }
        
        public CallParty called {
            get {
                return this.calledField;
            }
            set {
                this.calledField = value;
            }
        }
        
        public CallParty calling {
            get {
                return this.callingField;
            }
            set {
                this.callingField = value;
            }
        }
        
        public CallParty divertedFrom {
            get {
                return this.divertedFromField;
            }
            set {
                this.divertedFromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("properties")]
        public Property[] properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        public ConnectionEventType eventType {
            get {
                return this.eventTypeField;
            }
            set {
                this.eventTypeField = value;
            }
        }
    }
}

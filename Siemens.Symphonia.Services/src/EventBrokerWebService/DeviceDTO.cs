namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class DeviceDTO {
        
        private string idField;

        private string nameField;

        private string addressField;

        private bool onsField;

        private string technicalResourceIdField;

        private bool assignedField;

        private bool associatedField;

        private bool onsableField;

        private bool preferableField;

        private bool preferredField;

        private bool preferredOutgoingField;

        private bool registeredField;

        private int ringNoAnswerTimeoutField;

        private int typeField;

        private int subTypeField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }

        public bool ons {
            get {
                return this.onsField;
            }
            set {
                this.onsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string technicalResourceId {
            get {
                return this.technicalResourceIdField;
            }
            set {
                this.technicalResourceIdField = value;
            }
        }

        public bool assigned {
            get {
                return this.assignedField;
            }
            set {
                this.assignedField = value;
            }
        }

        public bool associated {
            get {
                return this.associatedField;
            }
            set {
                this.associatedField = value;
            }
        }

        public bool onsable {
            get {
                return this.onsableField;
            }
            set {
                this.onsableField = value;
            }
        }

        public bool preferable {
            get {
                return this.preferableField;
            }
            set {
                this.preferableField = value;
            }
        }

        public bool preferred {
            get {
                return this.preferredField;
            }
            set {
                this.preferredField = value;
            }
        }

        public bool preferredOutgoing {
            get {
                return this.preferredOutgoingField;
            }
            set {
                this.preferredOutgoingField = value;
            }
        }

        public bool registered {
            get {
                return this.registeredField;
            }
            set {
                this.registeredField = value;
            }
        }

        public int ringNoAnswerTimeout {
            get {
                return this.ringNoAnswerTimeoutField;
            }
            set {
                this.ringNoAnswerTimeoutField = value;
            }
        }

        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        public int subType {
            get {
                return this.subTypeField;
            }
            set {
                this.subTypeField = value;
            }
        }
    }
}

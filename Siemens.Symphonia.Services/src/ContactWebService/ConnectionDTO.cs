namespace Siemens.Symphonia.Services.ContactWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/contactservice/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ConnectionDTO {
        
        private string decoratorClassOfContactField;

        private string[] directoryConnectorListField;

        private Property[] propertiesField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string decoratorClassOfContact {
            get {
                return this.decoratorClassOfContactField;
            }
            set {
                this.decoratorClassOfContactField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("directoryConnectorList")]
        public string[] directoryConnectorList {
            get {
                return this.directoryConnectorListField;
            }
            set {
                this.directoryConnectorListField = value;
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
    }
}

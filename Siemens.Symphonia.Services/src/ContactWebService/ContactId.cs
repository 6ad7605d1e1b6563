namespace Siemens.Symphonia.Services.ContactWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/contactservice/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ContactId {
        
        private string contactIdField;

        private string directoryConnectorField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string contactId {
            get {
                return this.contactIdField;
            }
            set {
                this.contactIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string directoryConnector {
            get {
                return this.directoryConnectorField;
            }
            set {
                this.directoryConnectorField = value;
            }
        }
    }
}

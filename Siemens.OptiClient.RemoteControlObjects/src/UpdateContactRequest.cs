namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class UpdateContactRequest : Request {
        
        private string[] directoryConnectorsField;
        
        private ContactId contactIdField;
        
        private int maxResultsField;
        
        [System.Xml.Serialization.XmlElementAttribute("directoryConnectors")]
        public string[] directoryConnectors {
            get {
                return this.directoryConnectorsField;
            }
            set {
                this.directoryConnectorsField = value;
            }
        }
        
        public ContactId contactId {
            get {
                return this.contactIdField;
            }
            set {
                this.contactIdField = value;
            }
        }
        
        public int maxResults {
            get {
                return this.maxResultsField;
            }
            set {
                this.maxResultsField = value;
            }
        }
    }
}

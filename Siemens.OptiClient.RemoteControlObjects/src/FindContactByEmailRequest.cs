namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class FindContactByEmailRequest : Request {
        
        private string[] directoryConnectorsField;
        
        private string emailField;
        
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
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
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

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class FindContactByNumberRequest : Request {
        
        private string[] directoryConnectorsField;
        
        private string numberField;
        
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
        
        public string number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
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

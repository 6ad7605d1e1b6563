namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetModifiedContactsRequest : Request {
        
        private string[] directoryConnectorsField;
        
        private int maxResultsField;
        
        private long timerangeField;
        
        [System.Xml.Serialization.XmlElementAttribute("directoryConnectors")]
        public string[] directoryConnectors {
            get {
                return this.directoryConnectorsField;
            }
            set {
                this.directoryConnectorsField = value;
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
        
        public long timerange {
            get {
                return this.timerangeField;
            }
            set {
                this.timerangeField = value;
            }
        }
    }
}

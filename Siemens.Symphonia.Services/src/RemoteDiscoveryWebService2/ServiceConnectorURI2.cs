namespace Siemens.Symphonia.Services.RemoteDiscoveryWebService2 {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/clientproxy2/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ServiceConnectorURI2 {
        
        private string connectorURIField;

        private string guidField;

        private string serviceInterfaceField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string connectorURI {
            get {
                return this.connectorURIField;
            }
            set {
                this.connectorURIField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string serviceInterface {
            get {
                return this.serviceInterfaceField;
            }
            set {
                this.serviceInterfaceField = value;
            }
        }
    }
}

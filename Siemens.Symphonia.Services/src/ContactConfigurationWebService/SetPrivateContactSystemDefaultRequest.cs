namespace Siemens.Symphonia.Services.ContactConfigurationWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class SetPrivateContactSystemDefaultRequest {
        
        private ConnectionDTO connectionParameterField;

        private PrivateContactDirectoryConnectorDTO[] privateConnectorListField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ConnectionDTO connectionParameter {
            get {
                return this.connectionParameterField;
            }
            set {
                this.connectionParameterField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("privateConnectorList")]
        public PrivateContactDirectoryConnectorDTO[] privateConnectorList {
            get {
                return this.privateConnectorListField;
            }
            set {
                this.privateConnectorListField = value;
            }
        }
    }
}

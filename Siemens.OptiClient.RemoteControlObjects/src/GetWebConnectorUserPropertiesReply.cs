namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetWebConnectorUserPropertiesReply : ConferenceReply {
        
        private bool isConnectorValidField;
        
        private WebConnectorUserPropertyConfiguration configurationPropertyField;
        
        public bool isConnectorValid {
            get {
                return this.isConnectorValidField;
            }
            set {
                this.isConnectorValidField = value;
            }
        }
        
        public WebConnectorUserPropertyConfiguration configurationProperty {
            get {
                return this.configurationPropertyField;
            }
            set {
                this.configurationPropertyField = value;
            }
        }
    }
}

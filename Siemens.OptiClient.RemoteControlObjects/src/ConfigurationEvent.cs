namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ConfigurationEvent : Event {
        
        private bool replyingToPUTField;
        
        private bool putSucceededField;
        
        private string pluginNameField;
        
        private string pluginConfigurationField;
        
        public bool replyingToPUT {
            get {
                return this.replyingToPUTField;
            }
            set {
                this.replyingToPUTField = value;
            }
        }
        
        public bool putSucceeded {
            get {
                return this.putSucceededField;
            }
            set {
                this.putSucceededField = value;
            }
        }
        
        public string pluginName {
            get {
                return this.pluginNameField;
            }
            set {
                this.pluginNameField = value;
            }
        }
        
        public string pluginConfiguration {
            get {
                return this.pluginConfigurationField;
            }
            set {
                this.pluginConfigurationField = value;
            }
        }
    }
}

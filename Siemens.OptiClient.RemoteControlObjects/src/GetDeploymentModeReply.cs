namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetDeploymentModeReply : PresenceReply {
        
        private string availablePresenceStatesField;
        
        private DeploymentMode deploymentModeField;
        
        public string availablePresenceStates {
            get {
                return this.availablePresenceStatesField;
            }
            set {
                this.availablePresenceStatesField = value;
            }
        }
        
        public DeploymentMode deploymentMode {
            get {
                return this.deploymentModeField;
            }
            set {
                this.deploymentModeField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class MakeCallFromGivenDeviceRequest : Request {
        
        private string deviceToCallField;
        
        private string deviceToUseField;
        
        public string deviceToCall {
            get {
                return this.deviceToCallField;
            }
            set {
                this.deviceToCallField = value;
            }
        }
        
        public string deviceToUse {
            get {
                return this.deviceToUseField;
            }
            set {
                this.deviceToUseField = value;
            }
        }
    }
}

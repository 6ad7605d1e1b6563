namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetUserPreferenceReciprocateReply : PresenceReply {
        
        private bool reciprocateField;
        
        public bool reciprocate {
            get {
                return this.reciprocateField;
            }
            set {
                this.reciprocateField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetAvailableWebConferenceProviderTypesReply : ConferenceReply {
        
        private int[] typesField;
        
        [System.Xml.Serialization.XmlElementAttribute("types")]
        public int[] types {
            get {
                return this.typesField;
            }
            set {
                this.typesField = value;
            }
        }
    }
}

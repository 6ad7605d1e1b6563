namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class GetIsUCV11Reply : UserReply {
        
        private bool isUCV11OrHigherField;

        public bool isUCV11OrHigher {
            get {
                return this.isUCV11OrHigherField;
            }
            set {
                this.isUCV11OrHigherField = value;
            }
        }
    }
}

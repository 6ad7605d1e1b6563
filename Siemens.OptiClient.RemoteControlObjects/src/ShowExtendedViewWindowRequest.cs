namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ShowExtendedViewWindowRequest : Request {
        
        private int positionXField;
        
        private int positionYField;
        
        private string tabnameField;
        
        public int positionX {
            get {
                return this.positionXField;
            }
            set {
                this.positionXField = value;
            }
        }
        
        public int positionY {
            get {
                return this.positionYField;
            }
            set {
                this.positionYField = value;
            }
        }
        
        public string tabname {
            get {
                return this.tabnameField;
            }
            set {
                this.tabnameField = value;
            }
        }
    }
}

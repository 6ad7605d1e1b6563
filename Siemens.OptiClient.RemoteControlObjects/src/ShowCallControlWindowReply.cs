namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ShowCallControlWindowReply : CallControlReply {
        
        private string windowTitleField;
        
        private long windowHandleField;
        
        private long windowProcessIdField;
        
        public string windowTitle {
            get {
                return this.windowTitleField;
            }
            set {
                this.windowTitleField = value;
            }
        }
        
        public long windowHandle {
            get {
                return this.windowHandleField;
            }
            set {
                this.windowHandleField = value;
            }
        }
        
        public long windowProcessId {
            get {
                return this.windowProcessIdField;
            }
            set {
                this.windowProcessIdField = value;
            }
        }
    }
}

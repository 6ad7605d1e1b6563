namespace Siemens.OptiClient.RemoteControlObjects {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects", IsNullable=false)]
    public class IpcMsg {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("event", typeof(Event))]
        [System.Xml.Serialization.XmlElementAttribute("reply", typeof(Reply))]
        [System.Xml.Serialization.XmlElementAttribute("request", typeof(Request))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCommandEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCommandInvokedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCommandEnabledChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallRemovedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallAddedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class CallManagerEvent : Event {
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineForwardStateChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineModesChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineDisplayNameChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineConditionsChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineStateChangedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class LineEvent : LineManagerEvent {
    }
}

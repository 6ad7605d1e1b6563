namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConferenceStoppedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConferenceStartedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConferenceDeletedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConferenceChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConferenceCreatedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ConferenceEvent : Event {
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AbstractObservationEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObservationConditionMetEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObservationExpiredEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObservationDeletedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObservationChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObservationCreatedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class TmwEvent : Event {
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OnAuthenticationAddressChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OnLimitedModeStateChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OnClientsConnectedChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OnIndicatorChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OnComponentInfoChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ODCStartupCompletedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class LifecycleEvent : Event {
    }
}

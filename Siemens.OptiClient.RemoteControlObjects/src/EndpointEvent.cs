namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallInformationEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallFeatureStatus2ChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallFeatureStatusChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceFeatureStatusChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceCapabilities2ChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeviceCapabilitiesChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCapabilityStatus2ChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CallCapabilityStatusChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioChannelDeletedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioChannelAddedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AudioChannelVolumeChangedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class EndpointEvent : Event {
    }
}

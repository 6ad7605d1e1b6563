namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioChannelsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAudioChannelVolumeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetAudioChannelVolumeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetDeviceFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatures2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeaturesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilities2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilitiesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetDeviceCapabilityReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetCallFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeatures2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeaturesReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallFeatureReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallCapabilities2Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallCapabilityStatusReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class EndpointReply : Reply {
    }
}

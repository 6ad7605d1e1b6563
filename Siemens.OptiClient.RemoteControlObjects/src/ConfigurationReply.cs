namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowRingTonesWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVideoSchemeWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowAudioSchemeWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PutODCConfigurationReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetODCConfigurationReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ConfigurationReply : Reply {
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNumberOfUnhearedVoiceMailsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MakeCallFromGivenDeviceReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MakeCallByNumberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVoiceMailConfigurationWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowVoiceMailAccessWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowEMailConfigurationWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowDirectorySearchWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowCallControlWindowReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class CallControlReply : Reply {
    }
}

namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowNamedDeviceListsWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPreferredTargetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetPreferredTargetReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTargetsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTargetConfigWindowReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class TargetReply : Reply {
    }
}

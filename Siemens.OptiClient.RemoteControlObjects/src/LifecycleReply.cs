namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLimitedModeServiceStatusReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebServiceStatusReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetClientsConnectedReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowMessageWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSWUpdateInfoReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetIndicatorReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetComponentInfoReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StopOdcReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class LifecycleReply : Reply {
    }
}

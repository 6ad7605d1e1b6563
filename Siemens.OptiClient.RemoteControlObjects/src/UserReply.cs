namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConferenceInviteHTMLModeReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetIsUCV11Reply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWebRtcEnableScreenSharingReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCallOutAllowedReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetOwnUserIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByExternalSystemReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserByONSReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSurveyEnableReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMakeCallFromSoftphoneReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class UserReply : Reply {
    }
}

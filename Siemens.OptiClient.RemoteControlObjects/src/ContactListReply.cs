namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetConnectorsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedGroupsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetModifiedContactsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddGroupReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModifyContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AddContactReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByUserIdReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCachedContactListReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNameReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByNumberReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindContactByEmailReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamSettingsWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowTeamWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowContactListWindowReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class ContactListReply : Reply {
    }
}

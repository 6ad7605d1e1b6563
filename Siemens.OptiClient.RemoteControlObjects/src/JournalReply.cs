namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetNumberOfUnreadMissedCallsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteJournalRecordsByFilterReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteJournalRecordsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetJournalRecordsReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetJournalingReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClearJournalWindowReply))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ShowJournalWindowReply))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class JournalReply : Reply {
    }
}

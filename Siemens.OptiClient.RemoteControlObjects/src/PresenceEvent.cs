namespace Siemens.OptiClient.RemoteControlObjects {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.7.2558.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MediaPresenceForUserChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PresenceInfoForUserChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubscriptionPreferenceUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ACLUpdateEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PresencePromptEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MediaPresenceChangedEvent))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PresenceInfoChangedEvent))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.siemens.com/Siemens.OptiClient.RemoteControlObjects")]
    public partial class PresenceEvent : Event {
    }
}

namespace Siemens.Symphonia.Services.PresenceWebService31 {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://galvevan.siemens.com/presence31/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class PresenceACLInfo {
    }
}

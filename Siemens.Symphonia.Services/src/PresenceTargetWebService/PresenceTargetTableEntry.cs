namespace Siemens.Symphonia.Services.PresenceTargetWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/presencetarget/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class PresenceTargetTableEntry {

        public string deviceList { get; set; }
        public int presenceValue { get; set; }
        public int status { get; set; }
        public int targetType { get; set; }
    }
}

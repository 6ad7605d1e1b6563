namespace Siemens.Symphonia.Services.PresenceTargetWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/presencetarget/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class SetPresenceTableRequest {
        
        private PresenceTargetTableEntry[] newPresenceTargetTableField;

        private string useridField;

        [System.Xml.Serialization.XmlElementAttribute("newPresenceTargetTable")]
        public PresenceTargetTableEntry[] newPresenceTargetTable {
            get {
                return this.newPresenceTargetTableField;
            }
            set {
                this.newPresenceTargetTableField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userid {
            get {
                return this.useridField;
            }
            set {
                this.useridField = value;
            }
        }
    }
}

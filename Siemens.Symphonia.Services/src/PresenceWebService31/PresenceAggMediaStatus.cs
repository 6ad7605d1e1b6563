namespace Siemens.Symphonia.Services.PresenceWebService31 {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://galvevan.siemens.com/presence31/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class PresenceAggMediaStatus {
        
        private string userIdField;

        private PresenceMediaStatus[] aggMediaPresenceField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("aggMediaPresence")]
        public PresenceMediaStatus[] aggMediaPresence {
            get {
                return this.aggMediaPresenceField;
            }
            set {
                this.aggMediaPresenceField = value;
            }
        }
    }
}

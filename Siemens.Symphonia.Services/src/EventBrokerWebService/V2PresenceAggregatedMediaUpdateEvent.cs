namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class V2PresenceAggregatedMediaUpdateEvent {
        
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

namespace Siemens.Symphonia.Services.PresenceWebService31 {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://galvevan.siemens.com/presence31/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class GetUserPresenceStatusRequest {
        
        private string subscriberField;

        private string[] presentitiesField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subscriber {
            get {
                return this.subscriberField;
            }
            set {
                this.subscriberField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("presentities")]
        public string[] presentities {
            get {
                return this.presentitiesField;
            }
            set {
                this.presentitiesField = value;
            }
        }
    }
}

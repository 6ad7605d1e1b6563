namespace Siemens.Symphonia.Services.PresenceWebService31 {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://galvevan.siemens.com/presence31/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class OverrideUserLocationRequest {
        
        private string presentityField;

        private string valueField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string presentity {
            get {
                return this.presentityField;
            }
            set {
                this.presentityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}

namespace Siemens.Symphonia.Services.AddressTranslatorWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/bcom/addresstranslatorsvc/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ConvertLocalToNormalizedNumberRequest {
        
        private string contextidField;

        private int lineoutField;

        private string localnumberField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string contextid {
            get {
                return this.contextidField;
            }
            set {
                this.contextidField = value;
            }
        }

        public int lineout {
            get {
                return this.lineoutField;
            }
            set {
                this.lineoutField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string localnumber {
            get {
                return this.localnumberField;
            }
            set {
                this.localnumberField = value;
            }
        }
    }
}

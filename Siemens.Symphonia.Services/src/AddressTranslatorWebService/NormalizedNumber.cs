namespace Siemens.Symphonia.Services.AddressTranslatorWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/bcom/addresstranslatorsvc/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class NormalizedNumber {
        
        private string normalizednumberField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string normalizednumber {
            get {
                return this.normalizednumberField;
            }
            set {
                this.normalizednumberField = value;
            }
        }
    }
}

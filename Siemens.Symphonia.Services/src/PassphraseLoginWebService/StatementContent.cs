namespace Siemens.Symphonia.Services.PassphraseLoginWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/passphraselogin/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class StatementContent {
        
        private string subjectIdentifierField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string subjectIdentifier {
            get {
                return this.subjectIdentifierField;
            }
            set {
                this.subjectIdentifierField = value;
            }
        }
    }
}

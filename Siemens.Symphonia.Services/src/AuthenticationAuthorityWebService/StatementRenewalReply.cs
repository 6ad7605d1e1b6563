namespace Siemens.Symphonia.Services.AuthenticationAuthorityWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/authnauthority/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class StatementRenewalReply {
        
        private string authenticationStatementField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string authenticationStatement {
            get {
                return this.authenticationStatementField;
            }
            set {
                this.authenticationStatementField = value;
            }
        }
    }
}

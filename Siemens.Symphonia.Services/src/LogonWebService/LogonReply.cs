namespace Siemens.Symphonia.Services.LogonWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/logon/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class LogonReply {
        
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

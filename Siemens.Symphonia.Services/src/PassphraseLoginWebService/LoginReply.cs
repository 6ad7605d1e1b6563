namespace Siemens.Symphonia.Services.PassphraseLoginWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/passphraselogin/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class LoginReply {
        
        private string loginTypeField;

        private StatementContent statementContentField;

        private string statementTokenField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string loginType {
            get {
                return this.loginTypeField;
            }
            set {
                this.loginTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public StatementContent statementContent {
            get {
                return this.statementContentField;
            }
            set {
                this.statementContentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string statementToken {
            get {
                return this.statementTokenField;
            }
            set {
                this.statementTokenField = value;
            }
        }
    }
}

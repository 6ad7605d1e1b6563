namespace Siemens.Symphonia.Services.PassphraseLoginWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/passphraselogin/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class LoginAndChangePassphraseRequest {
        
        private string loginTypeField;

        private string newPassphraseField;

        private string oldPassphraseField;

        private string userInfoField;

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
        public string newPassphrase {
            get {
                return this.newPassphraseField;
            }
            set {
                this.newPassphraseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string oldPassphrase {
            get {
                return this.oldPassphraseField;
            }
            set {
                this.oldPassphraseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userInfo {
            get {
                return this.userInfoField;
            }
            set {
                this.userInfoField = value;
            }
        }
    }
}

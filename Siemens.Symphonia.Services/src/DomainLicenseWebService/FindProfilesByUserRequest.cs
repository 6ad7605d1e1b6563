namespace Siemens.Symphonia.Services.DomainLicenseWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/domainsoapwrapper/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class FindProfilesByUserRequest {
        
        private string applicationNameField;

        private UserIdentitySoap userField;

        private string workingDomainField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string applicationName {
            get {
                return this.applicationNameField;
            }
            set {
                this.applicationNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public UserIdentitySoap user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string workingDomain {
            get {
                return this.workingDomainField;
            }
            set {
                this.workingDomainField = value;
            }
        }
    }
}

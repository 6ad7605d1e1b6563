namespace Siemens.Symphonia.Services.DomainLicenseWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/domainsoapwrapper/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class UserIdentitySoap {
        
        private string fullyQualifiedUserIdField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fullyQualifiedUserId {
            get {
                return this.fullyQualifiedUserIdField;
            }
            set {
                this.fullyQualifiedUserIdField = value;
            }
        }
    }
}

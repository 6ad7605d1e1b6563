namespace Siemens.Symphonia.Services.DomainLicenseWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/domainsoapwrapper/generated/interf")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class ProfileSoapDTO {

        public ProfileIdentitySoapDTO identity { get; set; }
        public PermissionSoapDTO[] permissions { get; set; }
    }
}

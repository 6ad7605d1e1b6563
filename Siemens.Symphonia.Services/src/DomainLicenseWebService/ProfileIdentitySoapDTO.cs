/*
 * XML-serializable identity of a profile, held in ProfileSoapDTO.identity; it carries only the
 * profile name.
 */
namespace Siemens.Symphonia.Services.DomainLicenseWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/domainsoapwrapper/generated/interf")]
    [System.SerializableAttribute()]
    public class ProfileIdentitySoapDTO {
        public string profileName { get; set; }
    }
}

/*
 * Holds the id and name shared by directory connectors. Its XmlInclude attributes let the XML
 * serializer handle the global and private connector subclasses wherever this base type appears.
 */
namespace Siemens.Symphonia.Services.ContactConfigurationWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/contactserviceconfiguration/generated/interf")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GlobalContactDirectoryConnectorDTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PrivateContactDirectoryConnectorDTO))]
    public class DirectoryConnectorDTO {
        public string id { get; set; }
        public string name { get; set; }
    }
}

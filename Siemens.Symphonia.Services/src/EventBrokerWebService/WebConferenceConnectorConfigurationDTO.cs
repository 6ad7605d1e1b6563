/*
 * Plain settings object for a web conference connector, carried by
 * WebConferenceDTO.webConferenceConnectorConfiguration and serialized by XmlSerializer under the
 * event broker's XML namespace.
 */
namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.SerializableAttribute()]
    public class WebConferenceConnectorConfigurationDTO {
        /// <summary>
        /// Value-type properties are always written; any missing on read stay at default, such as 0
        /// or false.
        /// </summary>
        public int id { get; set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public string fullyQualifiedHostName { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
        public string version { get; set; }
        /// <summary>
        /// Sent as a raw int; this type does not define what the values mean.
        /// </summary>
        public int webConferenceConnectorType { get; set; }
    }
}

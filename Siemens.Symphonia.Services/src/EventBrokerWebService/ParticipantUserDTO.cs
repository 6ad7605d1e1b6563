/*
 * Holds one participant's id, device id and start and end times as plain strings, serialized as
 * XML.
 */
namespace Siemens.Symphonia.Services.EventBrokerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/eventbroker/generated/interf")]
    [System.SerializableAttribute()]
    public class ParticipantUserDTO {
        /// <summary>
        /// With no IsNullable attribute, XmlSerializer leaves out the element of a null value
        /// instead of writing it as nil.
        /// </summary>
        public string id { get; set; }
        public string deviceId { get; set; }
        /// <summary>
        /// Kept as text, so no time format or UTC check is applied here.
        /// </summary>
        public string startTimeInUTC { get; set; }
        public string endTimeInUTC { get; set; }
    }
}

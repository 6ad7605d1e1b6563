/*
 * Holds an id, a device id and UTC start and end times as plain strings, serialized to XML in the
 * controller's namespace.
 */
namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.SerializableAttribute()]
    public class ParticipantUserDTO {
        public string id { get; set; }
        public string deviceId { get; set; }
        /// <summary>
        /// Both times stay unparsed strings, so no date format is checked when serializing or
        /// deserializing.
        /// </summary>
        public string startTimeInUTC { get; set; }
        public string endTimeInUTC { get; set; }
    }
}

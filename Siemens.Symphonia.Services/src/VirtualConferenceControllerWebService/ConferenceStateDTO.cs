/*
 * Carries a conference's observed state: its actual start and end times as strings, and who took
 * part.
 */
namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://symphonia.siemens.com/virtualconferencecontroller/generated/interf")]
    [System.SerializableAttribute()]
    public class ConferenceStateDTO {
        public string actualStartTimeInUTC { get; set; }
        public string actualEndTimeInUTC { get; set; }
        /// <summary>
        /// Nothing ties this count to the length of actualParticipants.
        /// </summary>
        public int actualNumberOfParticipants { get; set; }
        public ParticipantUserDTO[] actualParticipants { get; set; }
    }
}

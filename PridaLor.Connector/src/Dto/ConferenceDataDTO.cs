/*
 * Full description of one conference: subject, creator, moderation, schedule times, the user list,
 * per-media voice, video and web data, recurrence information, and free-form key and value
 * properties. Times and dates are held as plain strings and are not parsed here.
 */
namespace PridaLor.Connector.Dto
{
    public class ConferenceDataDTO
    {

        public bool isModerated { get; set; }

        public string subject { get; set; }

        public string conferenceId { get; set; }

        public bool isAdHoc { get; set; }

        public string creator { get; set; }

        public int count { get; set; }

        public bool preventEmailNotification { get; set; }

        public string sourceId { get; set; }

        public RecurrenceInformationDTO recurrenceInfo { get; set; }

        /// <summary>
        /// This array is what ConferenceUserDTO.FindModerator and FindUserById search; either
        /// returns null when it is null.
        /// </summary>
        public ConferenceUserDTO[] users { get; set; }

        public VoiceDataDTO voiceData { get; set; }

        public VideoDataDTO videoData { get; set; }

        public WebDataDTO webData { get; set; }

        /// <summary>
        /// Integer type code; no constant for it appears in ConferencingConstants.
        /// </summary>
        public int conferenceType { get; set; }

        public string creationDate { get; set; }

        public string endTime { get; set; }

        public string locale { get; set; }

        public string startTime { get; set; }

        public string terminationTimer { get; set; }

        public int updateId { get; set; }

        public string[] resourceURL { get; set; }

        public KeyValuePair[] properties { get; set; }

        public string bridgeNumbers { get; set; }
    }
}

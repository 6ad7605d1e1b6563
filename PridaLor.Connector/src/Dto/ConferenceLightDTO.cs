/*
 * Short summary of a conference for listings: id, creator, subject, schedule time, moderation, and
 * a presence flag plus an integer state for each of video, voice and web.
 */
namespace PridaLor.Connector.Dto
{
    public class ConferenceLightDTO
    {
        public string conferenceId { get; set; }

        public string creator { get; set; }

        public bool hasVideo { get; set; }

        public bool hasVoice { get; set; }

        public bool hasWeb { get; set; }

        public bool isModerated { get; set; }

        public string scheduleTime { get; set; }

        public string subject { get; set; }

        public int videoState { get; set; }

        public int voiceState { get; set; }

        public int webState { get; set; }
    }
}

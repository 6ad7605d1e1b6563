/*
 * Voice part of a conference: access code, node id, integer state, a change mask, and flags for
 * mute, direct add and name recording.
 */
namespace PridaLor.Connector.Dto
{
    public class VoiceDataDTO
    {

        public string accessCode { get; set; }

        public int[] changeMask { get; set; }

        public bool hasNameRecording { get; set; }

        public bool isDirectAdd { get; set; }

        public bool isMuted { get; set; }

        public string nodeId { get; set; }

        public int state { get; set; }
    }
}

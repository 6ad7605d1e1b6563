/*
 * Per-user voice data: callout address, dial-out flag and integer state.
 */
namespace PridaLor.Connector.Dto
{
    public class VoiceUserDTO
    {
        public string calloutAddress { get; set; }

        public bool isDialout { get; set; }

        public int state { get; set; }
    }
}

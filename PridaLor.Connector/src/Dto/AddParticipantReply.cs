/*
 * Reply that carries the conference user created when a participant is added.
 */
using PridaLor.Connector.Dto;

namespace PridaLor.Connector.Dto
{
    public class AddParticipantReply
    {
        public ConferenceUserDTO user { get; set; }
    }
}

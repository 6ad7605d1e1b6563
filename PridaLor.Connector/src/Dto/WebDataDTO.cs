/*
 * Web part of a conference: its own conference id, connector id, authentication id and password, a
 * separate password field, an integer state and a change mask.
 */
namespace PridaLor.Connector.Dto
{
    public class WebDataDTO
    {

        public string authenticationId { get; set; }

        public string authenticationPassword { get; set; }

        public int[] changeMask { get; set; }

        public string conferenceId { get; set; }

        public int connectorId { get; set; }

        public string password { get; set; }

        public int state { get; set; }
    }
}

/*
 * One user's presence: integer status and category codes plus location, note and timezone text.
 */
namespace PridaLor.Connector.Dto
{
    public class PresenceUserStatus
    {
        public string location { get; set; }
        public string note { get; set; }
        public int presenceCategory { get; set; }
        public string timezone { get; set; }
        public string userId { get; set; }
        public int userStatus { get; set; }
    }
}

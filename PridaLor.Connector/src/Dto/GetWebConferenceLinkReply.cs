/*
 * Holds the single link string returned for a web conference.
 */
namespace PridaLor.Connector.Dto
{
    public class GetWebConferenceLinkReply
    {
        public string link { get; set; }
    }
}

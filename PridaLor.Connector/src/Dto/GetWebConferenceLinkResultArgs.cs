/*
 * Adds the web conference link reply to the common status fields.
 */
namespace PridaLor.Connector.Dto
{
    public class GetWebConferenceLinkResultArgs : ServiceResultArgs
    {
        public GetWebConferenceLinkReply WebConferenceLink { get; set; }
    }
}

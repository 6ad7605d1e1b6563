/*
 * Adds the occurrence notification reply to the common status fields.
 */
namespace PridaLor.Connector.Dto
{
    public class GetConferenceOccurrenceNotificationResultArgs : ServiceResultArgs
    {
        public GetConferenceOccurrenceNotificationReply ConferenceNotification { get; set; }
    }
}

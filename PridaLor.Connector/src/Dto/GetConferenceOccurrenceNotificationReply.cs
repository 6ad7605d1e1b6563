/*
 * Like GetConferenceNotificationReply, but recurrenceId also identifies one occurrence within a
 * series.
 */
namespace PridaLor.Connector.Dto
{
    public class GetConferenceOccurrenceNotificationReply
    {
        public string conferenceId { get; set; }
        public NotificationDTO notification { get; set; }
        public string recurrenceId { get; set; }
    }
}

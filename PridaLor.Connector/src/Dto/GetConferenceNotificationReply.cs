/*
 * Pairs a conference id with the notification content produced for it.
 */
using PridaLor.Connector.Dto;

namespace PridaLor.Connector.Dto
{
    public class GetConferenceNotificationReply
    {
        public string conferenceId { get; set; }
        public NotificationDTO notification { get; set; }
    }
}

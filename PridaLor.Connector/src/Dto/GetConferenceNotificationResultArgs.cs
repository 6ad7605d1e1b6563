/*
 * Adds the conference notification reply to the common status, error and exception fields.
 */
using PridaLor.Connector.Dto;

namespace PridaLor.Connector.Dto
{
    public class GetConferenceNotificationResultArgs : ServiceResultArgs
    {
        public GetConferenceNotificationReply ConferenceNotification { get; set; }
    }
}

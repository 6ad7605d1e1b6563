/*
 * Notification content: body as string lines, subject, locale, user, and integer type and trigger
 * codes. ConferencingConstants defines NOTIFICATION_ values for these.
 */
namespace PridaLor.Connector.Dto
{

    public class NotificationDTO
    {

        public string[] body { get; set; }

        public string locale { get; set; }

        public int notificationType { get; set; }

        public string subject { get; set; }

        public int triggerType { get; set; }

        public string userId { get; set; }
    }
}

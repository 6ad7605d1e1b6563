/*
 * Holds how an observer is to be told when an observation fires: a notification type with an
 * optional subject and body, set once through a constructor and read back through getters.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    public class Notification
    {
        private NotificationType notificationTypeField;
        private string notificationSubjectField;
        private string notificationBodyField;

        /// <summary>
        /// Subject and body stay null with this constructor.
        /// </summary>
        public Notification(NotificationType notificationType)
        {
            this.notificationTypeField = notificationType;
        }

        public Notification(NotificationType notificationType, string subject,
            string body)
        {
            this.notificationTypeField = notificationType;
            this.notificationBodyField = body;
            this.notificationSubjectField = subject;
        }

        public NotificationType getNotificationType()
        {
            return this.notificationTypeField;
        }

        public string getNotificationSubject()
        {
            return notificationSubjectField;
        }

        public string getNotificationBody()
        {
            return this.notificationBodyField;
        }

        /// <summary>
        /// String concatenation renders a null subject or body as empty text, so a type-only
        /// notification prints Subject="" Body="".
        /// </summary>
        public override string ToString()
        {
            return "<Notification Type=\"" + this.notificationTypeField.ToString() + "\" Subject=\"" + notificationSubjectField +
                "\" Body=\"" + this.notificationBodyField + "\" /Notification>\n";

        }
    }
}

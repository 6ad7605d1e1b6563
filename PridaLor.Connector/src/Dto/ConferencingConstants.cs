/*
 * Integer codes grouped by prefix into separate ranges. Media types are 1101 to 1103. Conference
 * states are 1001 to 1007, plus STATE_ANY at 0. User roles are 1201 and 1202, user states 1301 to
 * 1306, and the user type is 1401. The notification type is 5001, and notification triggers are
 * 5011 and 5012.
 */
namespace PridaLor.Connector.Dto
{
    public class ConferencingConstants
    {

        public const int MEDIATYPE_VIDEO = 1103;

        public const int MEDIATYPE_VOICE = 1101;

        public const int MEDIATYPE_WEB = 1102;

        public const int NOTIFICATION_TRIGGER_CONFERENCECREATED = 5011;

        public const int NOTIFICATION_TRIGGER_CONFERENCEUPDATED = 5012;

        public const int NOTIFICATION_TYPE_EMAIL = 5001;

        public const int STATE_ACTIVE = 1004;

        public const int STATE_ANY = 0;

        public const int STATE_CREATED = 1001;

        public const int STATE_FAILED = 1007;

        public const int STATE_LOCKED = 1005;

        public const int STATE_RUNNING = 1003;

        public const int STATE_SCHEDULED = 1002;

        public const int STATE_TERMINATED = 1006;

        /// <summary>
        /// ConferenceUserDTO.FindModerator compares each user's role against this value.
        /// </summary>
        public const int USERROLE_MODERATOR = 1202;

        public const int USERROLE_PARTICIPANT = 1201;

        public const int USERSTATE_CONNECTING = 1303;

        public const int USERSTATE_CONNECTING_FAILED = 1304;

        public const int USERSTATE_ENTERING = 1305;

        public const int USERSTATE_JOINED = 1301;

        public const int USERSTATE_UNKNOWN = 1306;

        public const int USERTYPE_DOMAIN = 1401;
    }
}

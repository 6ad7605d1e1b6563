using System;
using System.Net;
using PridaLor.Connector.Dto;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>Roles of conference users, as the server codes them.</summary>
    static class UserRole
    {
        public const int ROLE_ATTENDEE = ConferencingConstants.USERROLE_PARTICIPANT;
        public const int ROLE_HOST_ATTENDEE = ConferencingConstants.USERROLE_MODERATOR;
    }

    static class UserType
    {
        public const int USER_TYPE_INTERNAL = ConferencingConstants.USERTYPE_DOMAIN;
    }

    /// <summary>The states of a user who is in the voice conference or on the way in.</summary>
    static class VoiceUserState
    {
        public const int VOICE_USER_STATE_JOINING = ConferencingConstants.USERSTATE_ENTERING;
        public const int VOICE_USER_STATE_CALLING_OUT = ConferencingConstants.USERSTATE_CONNECTING;
        public const int VOICE_USER_STATE_ON_HOLD_BY_USER = ConferencingConstants.USERSTATE_JOINED;
    }

    static class VoiceState
    {
        public const int VOICE_STATE_RUNNING = ConferencingConstants.STATE_RUNNING;
        public const int VOICE_STATE_WAITING_FOR_MODERATOR = ConferencingConstants.STATE_ACTIVE;
        public const int VOICE_STATE_ON_HOLD = ConferencingConstants.STATE_LOCKED;
        public const int VOICE_STATE_ENDED = ConferencingConstants.STATE_TERMINATED;
    }

    static class WebState
    {
        public const int WEB_STATE_ENDED = ConferencingConstants.STATE_TERMINATED;
    }

    static class WebConnector
    {
        public const int NATIVE_GATEWAY = 1;
    }

    /// <summary>The parts of a conference an invitation text tells of.</summary>
    enum NotificationItemID
    {
        CONFERENCE_PIN = ConferencingConstants.MEDIATYPE_VOICE,
        CONFERENCE_WEBADDRESS = ConferencingConstants.MEDIATYPE_WEB,
        CONFERENCE_VIDEO_URLS = ConferencingConstants.MEDIATYPE_VIDEO
    }

    enum ConferenceEvent
    {
        CONFERENCE_DETAILS_CREATE = ConferencingConstants.NOTIFICATION_TRIGGER_CONFERENCECREATED
    }

    /// <summary>Where an invitation text is shown: in an Outlook item, or on the web.</summary>
    enum ConferencePlace
    {
        OUTLOOK = ConferencingConstants.NOTIFICATION_TYPE_EMAIL,
        WEB
    }

    static class NetworkTransfer
    {
        /// <summary>Saves what url serves into file; false when it cannot be fetched.</summary>
        public static bool HttpDownload(string url, string file)
        {
            try
            {
                using (var client = new WebClient())
                {
                    client.DownloadFile(url, file);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}

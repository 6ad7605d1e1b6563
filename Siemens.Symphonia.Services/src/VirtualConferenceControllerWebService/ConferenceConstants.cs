/*
 * Groups named integer codes in static classes of constants, plus one enum, for comparing against
 * the int fields of the conference DTOs such as state, type and vccType.
 */
namespace Siemens.Symphonia.Services.VirtualConferenceControllerWebService {
    
    /// <summary>The values the conference controller's integer fields take.</summary>
    public static class ConferenceState {
        public const int CONFERENCE_INACTIVE = 0;
        public const int CONFERENCE_ACTIVE = 1;
    }
    
    public static class WebConferenceState {
        public const int NOT_IN_CONFERENCE = 0;
        public const int IN_CONFERENCE = 1;
    }
    
    public static class ConferenceUserType {
        public const int USER = 1401;
        public const int EXTERNAL = 1402;
    }
    
    public static class ConferenceUserVccType {
        /// <summary>
        /// CONFERENCE_INACTIVE is 1 here but 0 in ConferenceState, so always qualify it with its
        /// class name.
        /// </summary>
        public const int CONFERENCE_INACTIVE = 1;
        public const int CONFERENCE_PREACTIVE = 3;
    }
    
    public static class ConferenceUserCallOutMode {
        public const int CALLOUT_PARTICIPANT_FIRST = 0;
        public const int CALLOUT_ONLY_FIRST_PARTICIPANT = 1;
    }
    
    public static class MediaType {
        public const int MEDIA_SERVICE_VOICE_ONLY = 1;
        public const int MEDIA_SERVICE_WEB_ONLY = 2;
        public const int MEDIA_SERVICE_ALL_EXCEPT_VOICE = 3;
    }
    
    public static class UserAccountType {
        public const int NUMERIC_VOICE_ACCOUNT = 1;
    }
    
    /// <summary>Why a participant is not in the running conference.</summary>
    public enum CONFERENCE_IN_USE_STATE {
        /// <summary>
        /// Being an enum, these values need a cast to int before being compared with or stored in
        /// the DTOs' int fields.
        /// </summary>
        USER_JOIN_TIMEOUT = 1601,
        USER_REJECTED_TO_JOIN = 1602,
    }
}

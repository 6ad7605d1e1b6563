/*
 * Defines a sealed catalogue of PridaLor user presence states, each a static instance built
 * through the private constructor from one of the id constants and a name. Its own states run from
 * 2000 to 2007. It also carries two states whose ids fall outside that range: 1001, the same value
 * as OCSUserPresenceState.USER_STATUS_ONLINE_ID, and 3004. The class is sealed and its constructor
 * private, so the ten static fields are the whole set, and a state reported with the OCS online id
 * is modelled here by its own instance rather than by an OCSUserPresenceState.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
    /**
     * class PridaLorUserPresenceState
     */
    public sealed class PridaLorUserPresenceState : UserPresenceState
    {
        // pridalor user status ids
        public const int USER_STATUS_UNKNOWN_ID       = 2000;
        /// <summary>
        /// The PridaLor ids are consecutive, one per state, starting from unknown at 2000.
        /// </summary>
        public const int USER_STATUS_AVAILABLE_ID     = 2001;
        public const int USER_STATUS_NO_INTERRUPTIONS_ID = 2002;
        public const int USER_STATUS_BE_RIGHT_BACK_ID = 2003;
        public const int USER_STATUS_UNAVAILABLE_ID   = 2004;
        public const int USER_STATUS_BUSY_ID          = 2005;
        public const int USER_STATUS_IN_MEETING_ID    = 2006;
        /// <summary>
        /// In-a-call is 2007 here but 1009 in OCSUserPresenceState, so states with the same name in
        /// the two classes never share an id, and matching across classes must go by name or by an
        /// explicit mapping.
        /// </summary>
        public const int USER_STATUS_IN_A_CALL_ID     = 2007;

        // OCS user status ids
        public const int OCS_USER_STATUS_ONLINE_ID    = 1001;

        // ST user status ids
        public const int ST_USER_STATUS_ACTIVE_ID     = 3004;

        /**
         * constructor
         * @param id The id for the dsp user status,
         * e.g. USER_STATUS_AVAILABLE_ID
         * 
         * @param name The name for the dsp user status,
         * e.g. USER_STATUS_AVAILABLE
         */
        private PridaLorUserPresenceState(int id, string name) : base(id, name) { }

        /**
         * USER_STATUS_UNKNOWN
         */
        public static PridaLorUserPresenceState USER_STATUS_UNKNOWN = new PridaLorUserPresenceState(USER_STATUS_UNKNOWN_ID, "USER_STATUS_UNKNOWN");

        /**
         * USER_STATUS_AVAILABLE
         */
        public static PridaLorUserPresenceState USER_STATUS_AVAILABLE = new PridaLorUserPresenceState(USER_STATUS_AVAILABLE_ID, "USER_STATUS_AVAILABLE");

        /**
         * USER_STATUS_NO_INTERRUPTIONS
         */
        public static PridaLorUserPresenceState USER_STATUS_NO_INTERRUPTIONS = new PridaLorUserPresenceState(USER_STATUS_NO_INTERRUPTIONS_ID, "USER_STATUS_NO_INTERRUPTIONS");

        /**
         * USER_STATUS_BE_RIGHT_BACK
         */
        public static PridaLorUserPresenceState USER_STATUS_BE_RIGHT_BACK = new PridaLorUserPresenceState(USER_STATUS_BE_RIGHT_BACK_ID, "USER_STATUS_BE_RIGHT_BACK");

        /**
         * USER_STATUS_UNAVAILABLE
         */
        public static PridaLorUserPresenceState USER_STATUS_UNAVAILABLE = new PridaLorUserPresenceState(USER_STATUS_UNAVAILABLE_ID, "USER_STATUS_UNAVAILABLE");

        /**
         * USER_STATUS_BUSY
         */
        public static PridaLorUserPresenceState USER_STATUS_BUSY = new PridaLorUserPresenceState(USER_STATUS_BUSY_ID, "USER_STATUS_BUSY");

        /**
         * USER_STATUS_IN_MEETING
         */
        public static PridaLorUserPresenceState USER_STATUS_IN_MEETING = new PridaLorUserPresenceState(USER_STATUS_IN_MEETING_ID, "USER_STATUS_IN_MEETING");

        /**
         * USER_STATUS_IN_A_CALL
         */
        public static PridaLorUserPresenceState USER_STATUS_IN_A_CALL = new PridaLorUserPresenceState(USER_STATUS_IN_A_CALL_ID, "USER_STATUS_IN_A_CALL");

        /**
         * OCS_USER_STATUS_ONLINE
         */
        public static PridaLorUserPresenceState OCS_USER_STATUS_ONLINE = new PridaLorUserPresenceState(OCS_USER_STATUS_ONLINE_ID, "OCS_USER_STATUS_ONLINE");

        /**
         * ST_USER_STATUS_ACTIVE
         */
        public static PridaLorUserPresenceState ST_USER_STATUS_ACTIVE = new PridaLorUserPresenceState(ST_USER_STATUS_ACTIVE_ID, "ST_USER_STATUS_ACTIVE");
    }
}

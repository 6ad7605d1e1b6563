/*
 * Defines a fixed set of OCS user presence states, each a static instance that hands one of the
 * integer id constants and a name to the UserPresenceState base. The constructor is private, so
 * the static fields are the only instances that exist, and callers compare against those fields or
 * their ids. The constants are compile-time values, so they can be used in switch cases, and the
 * instances carry the same numbers at runtime.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
    /**
     * class OCSUserPresenceState
     */
    public class OCSUserPresenceState : UserPresenceState
    {
        // user status ids
        public const int USER_STATUS_UNKNOWN_ID      = 1000;
        /// <summary>
        /// The ids here run consecutively from 1000 to 1009, and no two states share one.
        /// PridaLorUserPresenceState repeats 1001 as OCS_USER_STATUS_ONLINE_ID, so changing this
        /// number puts the two classes out of step.
        /// </summary>
        public const int USER_STATUS_ONLINE_ID       = 1001;
        /// <summary>
        /// Each idle variant takes the id right after the state it qualifies: 1001 is online and
        /// 1002 idle online, 1003 is busy and 1004 idle busy.
        /// </summary>
        public const int USER_STATUS_IDLE_ONLINE_ID  = 1002;
        public const int USER_STATUS_BUSY_ID         = 1003;
        public const int USER_STATUS_IDLE_BUSY_ID    = 1004;
        public const int USER_STATUS_DND_ID          = 1005;
        public const int USER_STATUS_BE_RIGHT_BACK_ID= 1006;
        public const int USER_STATUS_AWAY_ID         = 1007;
        public const int USER_STATUS_OFFLINE_ID      = 1008;
        /// <summary>
        /// In-a-call takes the last id, 1009, although its instance is declared third below, so the
        /// order of the fields does not follow id order.
        /// </summary>
        public const int USER_STATUS_IN_A_CALL_ID    = 1009;

        
        /// <summary>
        /// No code outside this class can create an OCSUserPresenceState. A new state therefore
        /// needs both a constant above and a matching static field below.
        /// </summary>
        private OCSUserPresenceState(int id, String name) : base(id, name) { }

        /**
         * USER_STATUS_UNKNOWN
         */
        public static OCSUserPresenceState USER_STATUS_UNKNOWN = new OCSUserPresenceState(USER_STATUS_UNKNOWN_ID, "USER_STATUS_UNKOWN");

        /**
         * USER_STATUS_ONLINE
         */
        public static OCSUserPresenceState USER_STATUS_ONLINE = new OCSUserPresenceState(USER_STATUS_ONLINE_ID, "USER_STATUS_ONLINE");

        /**
         * USER_STATUS_IDLE_ONLINE
         */
        public static OCSUserPresenceState USER_STATUS_IDLE_ONLINE = new OCSUserPresenceState(USER_STATUS_IDLE_ONLINE_ID, "USER_STATUS_IDLE_ONLINE");

        /**
         * USER_STATUS_IN_A_CALL
         */
        public static OCSUserPresenceState USER_STATUS_IN_A_CALL = new OCSUserPresenceState(USER_STATUS_IN_A_CALL_ID, "USER_STATUS_IN_A_CALL");
    
        /**
         * USER_STATUS_BUSY
         */
        public static OCSUserPresenceState USER_STATUS_BUSY = new OCSUserPresenceState(USER_STATUS_BUSY_ID, "USER_STATUS_BUSY");

        /**
         * USER_STATUS_IDLE_BUSY
         */
        public static OCSUserPresenceState USER_STATUS_IDLE_BUSY = new OCSUserPresenceState(USER_STATUS_IDLE_BUSY_ID, "USER_STATUS_IDLE_BUSY");

        /**
         * USER_STATUS_DND
         */
        public static OCSUserPresenceState USER_STATUS_DND = new OCSUserPresenceState(USER_STATUS_DND_ID, "USER_STATUS_DND");

        /**
         * USER_STATUS_BE_RIGHT_BACK
         */
        public static OCSUserPresenceState USER_STATUS_BE_RIGHT_BACK = new OCSUserPresenceState(USER_STATUS_BE_RIGHT_BACK_ID, "USER_STATUS_BE_RIGHT_BACK");

        /**
         * USER_STATUS_AWAY
         */
        public static OCSUserPresenceState USER_STATUS_AWAY = new OCSUserPresenceState(USER_STATUS_AWAY_ID, "USER_STATUS_AWAY");

        /**
         * USER_STATUS_OFFLINE
         */
        public static OCSUserPresenceState USER_STATUS_OFFLINE = new OCSUserPresenceState(USER_STATUS_OFFLINE_ID, "USER_STATUS_OFFLINE");
    }
}

using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{

    // IM media state id's.
    /**
     * class IMMediaState
     */
    public class IMMediaState : MediaState
    {
        /**
         * constructor
         * @param id The id for the IM media state,
         * e.g. IM_MEDIA_STATE_AVAILABLE_ID
         * 
         * @param name The name for the IM media state,
         * e.g. IM_MEDIA_STATE_AVAILABLE
         */   

        public const int IM_MEDIA_STATE_UNKNOWN_ID = 2000;

        /// <summary>
        /// These ids run 2000 to 2002. PridaLorUserPresenceState uses the same numbers, so an id
        /// alone does not tell which catalogue it came from.
        /// </summary>
        public const int IM_MEDIA_STATE_AVAILABLE_ID = 2001;
        
        public const int IM_MEDIA_STATE_UNAVAILABLE_ID = 2002;

        /// <summary>
        /// The constructor is private, so the three static instances below are the only
        /// IMMediaState objects.
        /// </summary>
        private IMMediaState(int id, String name) : base(id, name) {}

        /**
         * unknown
         */
        public static IMMediaState IM_MEDIA_STATE_UNKNOWN = new IMMediaState(IM_MEDIA_STATE_UNKNOWN_ID, "IM_MEDIA_STATE_UNKNOWN");

        /**
         * available
         */
        public static IMMediaState IM_MEDIA_STATE_AVAILABLE = new IMMediaState(IM_MEDIA_STATE_AVAILABLE_ID, "IM_MEDIA_STATE_AVAILABLE");

        /**
         * unavailable
         */
        public static IMMediaState IM_MEDIA_STATE_UNAVAILABLE = new IMMediaState(IM_MEDIA_STATE_UNAVAILABLE_ID, "IM_MEDIA_STATE_UNAVAILABLE");
    }
}

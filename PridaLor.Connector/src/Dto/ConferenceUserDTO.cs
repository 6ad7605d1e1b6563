/*
 * One conference participant with role, type, address and per-media voice and web data, plus
 * static lookups over a user array.
 */
using System;

namespace PridaLor.Connector.Dto
{
    public class ConferenceUserDTO
    {
        
        public int[] changeMask { get; set; }

        public string displayName { get; set; }

        public string invitationAddress { get; set; }

        public bool isInvitee { get; set; }

        public string locale { get; set; }

        public int role { get; set; }

        public int type { get; set; }

        public string userId { get; set; }

        public VoiceUserDTO voiceData { get; set; }

        public WebUserDTO webData { get; set; }

        /// <summary>
        /// Returns the first user whose role equals USERROLE_MODERATOR (1202). Returns null if the
        /// array is null or no user matches.
        /// </summary>
        public static ConferenceUserDTO FindModerator(ConferenceUserDTO[] users)
        {
            if (users == null) return null;
            return Array.Find(users, u => (u.role == ConferencingConstants.USERROLE_MODERATOR));
        }

        /// <summary>
        /// Returns the first user whose userId matches by C# string equality, which is ordinal and
        /// case-sensitive. Returns null when nothing matches.
        /// </summary>
        public static ConferenceUserDTO FindUserById(ConferenceUserDTO[] users, string userid)
        {
            if (users == null) return null;
            return Array.Find(users, u => (u.userId == userid));
        }
    }
}

/*
 * Turns remote UserPresenceInfo records into API UserPresenceInfoForUser objects keyed by the
 * user's ID. The status is converted by UserPresenceInfo2Mapper. The array overload maps each
 * element through the single-record overload and keeps its position.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class UserPresenceInfoForUserMapper
    {
        private UserPresenceInfoForUserMapper() { }

        public static UserPresenceInfoForUserMapper getInstance()
        {
            return INSTANCE;
        }

        public UserPresenceInfoForUser mapToAPIInfo(OptiClient.RemoteControlObjects.UserPresenceInfo stateToMap)
        {
            if (stateToMap == null)
                return null;

            // UserPresenceInfo2Mapper returns null for a null status, so the result can carry a
            // null state.
            var state = UserPresenceInfo2Mapper.getInstance().mapToAPIInfo(stateToMap.status);

            // The ID is read through the nested user object, so a record whose user is null throws
            // NullReferenceException.
            return new UserPresenceInfoForUser(stateToMap.user.userID, state);
        }

        public UserPresenceInfoForUser[] mapToAPIInfo(OptiClient.RemoteControlObjects.UserPresenceInfo[] statesToMap)
        {
            // A null array returns null. Three records with the second one null give a three-slot
            // array whose middle slot is null.
            if (statesToMap == null)
                return null;

            int ssLength = statesToMap.Length;
            UserPresenceInfoForUser[] apiUserPresenceInfoForUser = new UserPresenceInfoForUser[ssLength];

            for(int i = 0; i < ssLength; ++i)
                apiUserPresenceInfoForUser[i] = mapToAPIInfo(statesToMap[i]);

            return apiUserPresenceInfoForUser;
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly UserPresenceInfoForUserMapper INSTANCE = new UserPresenceInfoForUserMapper();
    }
}

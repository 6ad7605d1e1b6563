/*
 * Builds an API UserPresenceInfo2 from a remote PresenceStatus2. It combines the user state from
 * UserPresenceStateMapper and the media state from MediaStateMapper with the timezone, location
 * and note, which are copied unchanged. UserPresenceInfoForUserMapper calls the single-record
 * overload for each user's status.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class UserPresenceInfo2Mapper
    {
        private UserPresenceInfo2Mapper() { }

        public static UserPresenceInfo2Mapper getInstance()
        {
            return INSTANCE;
        }

        public UserPresenceInfo2 mapToAPIInfo(OptiClient.RemoteControlObjects.PresenceStatus2 stateToMap)
        {
            if (stateToMap == null)
                return null;

            // This assignment compiles without a cast, so a PresenceStatus2 can be used as a
            // PresenceStatus. The shared fields are read through that view, while mediaStatus is
            // read from the original object.
            OptiClient.RemoteControlObjects.PresenceStatus baseStatus = stateToMap;
            var state = UserPresenceStateMapper.getInstance().mapToAPIState(baseStatus.userStatus);
            var mediaState = MediaStateMapper.getInstance().mapToAPIState(stateToMap.mediaStatus);

            return new UserPresenceInfo2(state, baseStatus.timezone, baseStatus.location, baseStatus.note, mediaState);
        }

        public UserPresenceInfo2[] mapToAPIInfo(OptiClient.RemoteControlObjects.PresenceStatus2[] statesToMap)
        {
            // A null array returns null, and each null entry stays null at its index.
            if (statesToMap == null)
                return null;

            int ssLength = statesToMap.Length;
            UserPresenceInfo2[] apiUserPresenceInfoForUser2 = new UserPresenceInfo2[ssLength];

            for (int i = 0; i < ssLength; ++i)
                apiUserPresenceInfoForUser2[i] = mapToAPIInfo(statesToMap[i]);

            return apiUserPresenceInfoForUser2;
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly UserPresenceInfo2Mapper INSTANCE = new UserPresenceInfo2Mapper();
    }
}

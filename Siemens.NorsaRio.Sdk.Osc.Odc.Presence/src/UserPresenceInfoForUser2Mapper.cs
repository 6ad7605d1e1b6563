/*
 * Wraps each remote UserPresenceInfo2 record as an API UserPresenceInfoForUser2. The result pairs
 * the userId with a presence state produced by UserPresenceInfoMapper. Both overloads are
 * internal, and the array overload calls the single-record overload for each element.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class UserPresenceInfoForUser2Mapper
    {
        private UserPresenceInfoForUser2Mapper() { }
        public static UserPresenceInfoForUser2Mapper getInstance()
        {
            return INSTANCE;
        }
        /// <summary>
        /// Null input returns null. A null status is passed to UserPresenceInfoMapper without a
        /// check, so that mapper decides the result.
        /// </summary>
        internal UserPresenceInfoForUser2 mapToAPIInfo(OptiClient.RemoteControlObjects.UserPresenceInfo2 stateToMap)
        {
            if (stateToMap == null)
                return null;

            var state = UserPresenceInfoMapper.getInstance().mapToAPIInfo(stateToMap.status);

            return new UserPresenceInfoForUser2(stateToMap.userId, state);
        }

        internal UserPresenceInfoForUser2[] mapToAPIInfo(OptiClient.RemoteControlObjects.UserPresenceInfo2[] statesToMap)
        {
            // A null array returns null rather than an empty array. Otherwise the output always
            // has the same length as the input.
            if (statesToMap == null)
                return null;

            int ssLength = statesToMap.Length;
            UserPresenceInfoForUser2[] apiUserPresenceInfoForUser2 = new UserPresenceInfoForUser2[ssLength];

            for (int i = 0; i < ssLength; ++i)
                apiUserPresenceInfoForUser2[i] = mapToAPIInfo(statesToMap[i]);

            return apiUserPresenceInfoForUser2;
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly UserPresenceInfoForUser2Mapper INSTANCE = new UserPresenceInfoForUser2Mapper();
    }
}

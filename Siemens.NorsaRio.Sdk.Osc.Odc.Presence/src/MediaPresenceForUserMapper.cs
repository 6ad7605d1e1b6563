/*
 * Turns remote MediaPresenceInfo records into API MediaPresenceForUser objects. Each object pairs
 * the record's userID with a media state translated by MediaStateMapper. The array overload hands
 * each element to the single-record overload, so both follow one null rule.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class MediaPresenceForUserMapper
    {
        private MediaPresenceForUserMapper() { }
        public static MediaPresenceForUserMapper getInstance()
        {
            return INSTANCE;
        }
        /// <summary>
        /// Null input gives null output, not an exception.
        /// </summary>
        internal MediaPresenceForUser mapToAPIInfo(OptiClient.RemoteControlObjects.MediaPresenceInfo stateToMap)
        {
            if (stateToMap == null)
                return null;

            var state = MediaStateMapper.getInstance().mapToAPIState(stateToMap.status);

            return new MediaPresenceForUser(stateToMap.userID, state);
        }

        /// <summary>
        /// A null array returns null, unlike ACLInfoMapper and SubscriptionMapper, which return an
        /// empty array. A null element becomes a null slot at the same index.
        /// </summary>
        internal MediaPresenceForUser[] mapToAPIInfo(OptiClient.RemoteControlObjects.MediaPresenceInfo[] statesToMap)
        {
            if (statesToMap == null)
                return null;

            int ssLength = statesToMap.Length;
            MediaPresenceForUser[] apiMediaPresenceForUser = new MediaPresenceForUser[ssLength];

            for (int i = 0; i < ssLength; ++i)
                apiMediaPresenceForUser[i] = mapToAPIInfo(statesToMap[i]);

            return apiMediaPresenceForUser;
        }

        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private static readonly MediaPresenceForUserMapper INSTANCE = new MediaPresenceForUserMapper();
    }
}

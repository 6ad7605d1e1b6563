/*
 * Converts a remote-control PresenceStatus into the API UserPresenceInfo through a single shared
 * instance: the user status goes through UserPresenceStateMapper, while timezone, location and
 * note are passed across as they are. A null status maps to null.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Presence
{
    public sealed class UserPresenceInfoMapper
    {
        /// <summary>
        /// Created once when the class is initialised; with the private constructor it is the only
        /// instance getInstance hands out.
        /// </summary>
        private static readonly UserPresenceInfoMapper INSTANCE = new UserPresenceInfoMapper();
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private UserPresenceInfoMapper()
        {
        }
        public static UserPresenceInfoMapper getInstance()
        {
            return UserPresenceInfoMapper.INSTANCE;
        }
        /// <summary>
        /// The presence-info handler passes a reply's status here and forwards whatever comes back
        /// to its listener, null included.
        /// </summary>
        public Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.UserPresenceInfo mapToAPIInfo(Siemens.OptiClient.RemoteControlObjects.PresenceStatus stateToMap)
        {
            Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.UserPresenceInfo result;
            // Without this guard, reading userStatus on a null status would throw; instead the
            // caller gets null.
            if (stateToMap != null)
            {
                result = new Siemens.NorsaRio.Sdk.Osc.Delegates.Presence.UserPresenceInfo(UserPresenceStateMapper.getInstance().mapToAPIState(stateToMap.userStatus), stateToMap.timezone, stateToMap.location, stateToMap.note);
            }
            else
            {
                result = null;
            }
            return result;
        }
    }
}

/*
 * Converts remote-control user records into the API User type, keeping only userID and
 * displayName; the callback handlers and the synchronous lookups in UserDelegateImpl use it.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Delegate = Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.User
{
    public class UserMapper
    {
        public static Delegate.User mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.User odcUser)
        {
            Delegate.User apiUser = null;
            // A null record maps to null rather than to an empty user.
            if (odcUser != null)
            {
                apiUser = new Delegate.User(odcUser.userID, odcUser.displayName);
            }

            return apiUser;
        }

        public static Delegate.User[] mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.User[] odcUsers)
        {
            // A null array yields an empty array, never null; null elements stay null, e.g. [a,
            // null] becomes [User(a), null].
            Delegate.User[] apiUsers = new Delegate.User[0];
            if (odcUsers != null)
            {
                apiUsers = new Delegate.User[odcUsers.Length];
                for (int i = 0; i < odcUsers.Length; i++)
                {
                    apiUsers[i] = UserMapper.mapToAPIObject(odcUsers[i]);
                }
            }
            return apiUsers;
        }
    }
}

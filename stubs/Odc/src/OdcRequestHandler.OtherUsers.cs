// Stands in for the desktop client ODC: the other users it knows (its directory, the users of its contacts): their presence and the default access control entry.
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The stand-in knows the users of its directory and the users its contacts stand for. With no
    /// UC server to report them signed in, each of them but the own user is "unavailable". A known
    /// subscriber with no access control entry of its own gets the permission of the subscription
    /// preference: Direct and AUTOALLOW allow, BLOCKALL denies, the others leave it pending. A user
    /// it does not know is answered with an error reply.
    /// </summary>
    public partial class OdcRequestHandler
    {
        /// <summary>The desktop client's code of the state "unavailable".</summary>
        private const int PRESENCE_UNAVAILABLE = 3;

        private Reply Answer(GetPresenceInfoForUserRequest request)
        {
            return new GetPresenceInfoForUserReply
            {
                userPresenceInfos = request.address.Select(a => new UserPresenceInfo
                {
                    user = KnownUser(a.name),
                    status = new PresenceStatus2 { userStatus = a.name == state.OwnUserId ? state.CopyOfPresence().userStatus : PRESENCE_UNAVAILABLE, mediaStatus = new PresenceMediaStatus[0] }
                }).ToArray()
            };
        }

        private Permission DefaultPermission(string subscriber)
        {
            KnownUser(subscriber);
            return subscriptionPreference == SubscriptionPreference.BLOCKALL ? Permission.Deny
                : subscriptionPreference == SubscriptionPreference.Direct || subscriptionPreference == SubscriptionPreference.AUTOALLOW ? Permission.Allow
                : Permission.PERMISSION_PENDING;
        }

        /// <summary>
        /// The user of the directory, else the user a contact stands for; an unknown id fails the request.
        /// </summary>
        private User KnownUser(string userId)
        {
            DirectoryEntry entry = Directory.FirstOrDefault(e => e.User.userID == userId);
            if (entry != null)
            {
                return entry.User;
            }
            lock (contactLock)
            {
                Contact contact = personalContacts.FirstOrDefault(c => string.Equals(c.oscUserIdOfContact, userId, StringComparison.OrdinalIgnoreCase));
                if (contact == null)
                {
                    throw new KeyNotFoundException("no user " + userId);
                }
                return new User { userID = contact.oscUserIdOfContact, displayName = contact.person.displayName };
            }
        }
    }
}

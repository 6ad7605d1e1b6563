// Stands in for the desktop client ODC: the answers to the SDK's presence requests (own note, location and time zone; subscriptions; access control list; preferences).
using System.Collections.Generic;
using System.Linq;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// Besides the own presence (OdcState), the users the own user subscribed to, the access
    /// control list (one permission per subscriber) and the subscription preferences. A change of
    /// the own presence is pushed to every client as a PresenceInfoChangedEvent, a change of the
    /// access control list as an ACLUpdateEvent, a change of the subscription preference as a
    /// SubscriptionPreferenceUpdateEvent.
    /// </summary>
    public partial class OdcRequestHandler
    {
        /// <summary>
        /// Subscriptions the own user sent, by the subscribed user's id.
        /// </summary>
        private readonly Dictionary<string, Subscription> transmittedSubscriptions = new Dictionary<string, Subscription>();

        private readonly Dictionary<string, Permission> accessControlList = new Dictionary<string, Permission>();

        private SubscriptionPreference subscriptionPreference = SubscriptionPreference.Direct;
        private bool reciprocate = false;
        private int maxCalls = 1;

        private Reply Answer(SetNoteRequest request)
        {
            lock (state.Lock)
            {
                state.Presence.note = request.note;
            }
            SendEvent(new PresenceInfoChangedEvent { status = state.CopyOfPresence() });
            return new SetNoteReply();
        }

        private Reply Answer(SetLocationRequest request)
        {
            lock (state.Lock)
            {
                state.Presence.location = request.location;
            }
            SendEvent(new PresenceInfoChangedEvent { status = state.CopyOfPresence() });
            return new SetLocationReply();
        }

        private Reply Answer(SetTimeZoneRequest request)
        {
            lock (state.Lock)
            {
                state.Presence.timezone = request.timezone;
            }
            SendEvent(new PresenceInfoChangedEvent { status = state.CopyOfPresence() });
            return new SetTimeZoneReply();
        }

        /// <summary>
        /// The own presence with no media states.
        /// </summary>
        private Reply Answer(GetPresenceInfo2Request request)
        {
            PresenceStatus own = state.CopyOfPresence();
            return new GetPresenceInfo2Reply
            {
                status = new PresenceStatus2
                {
                    userStatus = own.userStatus,
                    note = own.note,
                    location = own.location,
                    timezone = own.timezone,
                    mediaStatus = new PresenceMediaStatus[0]
                }
            };
        }

        private Reply Answer(SubscribeForSingleUserRequest request)
        {
            lock (state.Lock)
            {
                transmittedSubscriptions[request.presentity] = new Subscription { userId = request.presentity, status = SubscriptionStatus.Subscribe };
            }
            return new SubscribeForSingleUserReply();
        }

        private Reply Answer(UnsubscribeForSingleUserRequest request)
        {
            lock (state.Lock)
            {
                transmittedSubscriptions[request.presentity] = new Subscription { userId = request.presentity, status = SubscriptionStatus.Unsubscribe };
            }
            return new UnsubscribeForSingleUserReply();
        }

        /// <summary>
        /// The sent subscriptions that have the status asked for.
        /// </summary>
        private Reply Answer(GetTransmittedSubscriptionsRequest request)
        {
            lock (state.Lock)
            {
                return new GetTransmittedSubscriptionsReply
                {
                    subscriptions = transmittedSubscriptions.Values.Where(s => s.status == request.status).ToArray()
                };
            }
        }

        private Reply Answer(SetACLRequest request)
        {
            lock (state.Lock)
            {
                accessControlList[request.info.subscriber] = request.info.permission;
            }
            SendEvent(new ACLUpdateEvent());
            return new SetACLReply();
        }

        /// <summary>
        /// A subscriber not on the list is answered with an error reply.
        /// </summary>
        private Reply Answer(DeleteACLRequest request)
        {
            lock (state.Lock)
            {
                if (!accessControlList.Remove(request.subscriber))
                {
                    throw new KeyNotFoundException("no access control entry for " + request.subscriber);
                }
            }
            SendEvent(new ACLUpdateEvent());
            return new DeleteACLReply();
        }

        private Reply Answer(GetACLForUserRequest request)
        {
            lock (state.Lock)
            {
                return new GetACLForUserReply
                {
                    infos = accessControlList.Select(e => new ACLInfo { subscriber = e.Key, permission = e.Value }).ToArray()
                };
            }
        }

        /// <summary>
        /// A subscriber not on the list gets the default of a known user (OtherUsers).
        /// </summary>
        private Reply Answer(GetACLForSingleSubscriberRequest request)
        {
            lock (state.Lock)
            {
                Permission permission;
                if (!accessControlList.TryGetValue(request.subscriber, out permission))
                {
                    permission = DefaultPermission(request.subscriber);
                }
                return new GetACLForSingleSubscriberReply { info = new ACLInfo { subscriber = request.subscriber, permission = permission } };
            }
        }

        private Reply Answer(SetUserPreferenceSubscriptionRequest request)
        {
            lock (state.Lock)
            {
                subscriptionPreference = request.preference;
            }
            SendEvent(new SubscriptionPreferenceUpdateEvent());
            return new SetUserPreferenceSubscriptionReply();
        }

        private Reply Answer(GetUserPreferenceSubscriptionRequest request)
        {
            lock (state.Lock)
            {
                return new GetUserPreferenceSubscriptionReply { preference = subscriptionPreference };
            }
        }

        private Reply Answer(SetUserPreferenceReciprocateRequest request)
        {
            lock (state.Lock)
            {
                reciprocate = request.reciprocate;
            }
            return new SetUserPreferenceReciprocateReply();
        }

        private Reply Answer(GetUserPreferenceReciprocateRequest request)
        {
            lock (state.Lock)
            {
                return new GetUserPreferenceReciprocateReply { reciprocate = reciprocate };
            }
        }

        private Reply Answer(SetUserPreferenceMaxCallsRequest request)
        {
            lock (state.Lock)
            {
                maxCalls = request.maxCalls;
            }
            return new SetUserPreferenceMaxCallsReply();
        }

        private Reply Answer(GetUserPreferenceMaxCallsRequest request)
        {
            lock (state.Lock)
            {
                return new GetUserPreferenceMaxCallsReply { maxCalls = maxCalls };
            }
        }
    }
}

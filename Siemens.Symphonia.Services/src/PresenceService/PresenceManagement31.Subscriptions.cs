/*
 * Access-list, subscription, media-presence and user-data calls of the presence manager. Each
 * method fills one request object, sends it through m_PresenceService and wraps the answer in a
 * result type. Every method runs inside Call from PresenceManagement31.cs, which sets the
 * endpoint, proxy and statement header first and, on failure, returns an unsuccessful result of
 * the same type. Methods whose return type is not a ServiceResultArgs store the answer in a local
 * from inside the lambda and return that local after Call, so a failure shows only as the value
 * the local started with.
 */
using Siemens.Runtime;
using Siemens.Symphonia.Services.PresenceWebService31;

namespace Siemens.Symphonia.Services.PresenceService
{
    /// <summary>
    /// Who may watch whom (access list and subscriptions), the media presence, and the user data
    /// (note, location, time zone) of the presence.
    /// </summary>
    public partial class PresenceManagement31
    {
        public PermissionResultArgs31 GetAcl(string sPresentity, string sWatcher)
        {
            // The arguments are traced on entry; the exit trace with the result comes from Call.
            TWE("GetAcl", "Presentity = '" + sPresentity + "' - Watcher = '" + sWatcher + "'");
            return Call("GetAcl", () =>
            {
                var request = new GetACLRequest();
                request.presentity = sPresentity;
                request.watcher = sWatcher;
                var result = new PermissionResultArgs31(true);
                // The server's int is cast to Permissions without a check, so a number with no
                // member passes through unchanged as that number.
                result.Permission = (Permissions)m_PresenceService.getACL(request).permission;
                return result;
            });
        }

        /// <summary>
        /// Unlike GetAcl, no entry trace is written here; only Call's exit trace appears.
        /// </summary>
        public ResultArgs SetAcl(string sPresentity, string sWatcher, Permissions ePermission)
        {
            return Call("SetAcl", () =>
            {
                var request = new SetACLRequest();
                request.presentity = sPresentity;
                request.watcher = sWatcher;
                // The permission goes to the server as its int value.
                request.permission = (int)ePermission;
                m_PresenceService.setACL(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// Success here only means the service call returned without throwing; the reply itself is
        /// not looked at.
        /// </summary>
        public ResultArgs DeleteAcl(string sPresentity, string sWatcher)
        {
            return Call("DeleteAcl", () =>
            {
                var request = new DeleteACLRequest();
                request.presentity = sPresentity;
                request.watcher = sWatcher;
                m_PresenceService.deleteACL(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// Lets the subscriber watch the presentity.
        /// </summary>
        public ResultArgs AcceptSubscriber(string sPresentity, string sSubscriber)
        {
            return Call("AcceptSubscriber", () =>
            {
                var request = new AcceptSubscriberRequest();
                request.presentity = sPresentity;
                request.subscriber = sSubscriber;
                m_PresenceService.acceptSubscriber(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// Same shape as AcceptSubscriber; the reply is ignored and success means no exception was
        /// thrown.
        /// </summary>
        public ResultArgs BlockSubscriber(string sPresentity, string sSubscriber)
        {
            return Call("BlockSubscriber", () =>
            {
                var request = new BlockSubscriberRequest();
                request.presentity = sPresentity;
                request.subscriber = sSubscriber;
                m_PresenceService.blockSubscriber(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// The subscriptions to the presentity with the permission (all with Any); null when the
        /// service can't be reached.
        /// </summary>
        public PresenceSubscriberPresentityStatus[] GetSubscriptionsForPresentity(string sPresentity, Permissions ePermission)
        {
            // If the call fails, Call builds SubscribePresentityStatusArgs through its bool
            // constructor with false, and that object is what gets unwrapped below.
            var result = Call("GetSubscriptionsForPresentity", () =>
            {
                var request = new GetSubscriptionsForPresentityRequest();
                request.presentity = sPresentity;
                request.permission = (int)ePermission;
                var subscriptions = new SubscribePresentityStatusArgs(true);
                subscriptions.Subscriptions = m_PresenceService.getSubscriptionsForPresentity(request);
                return subscriptions;
            });
            // Only the array leaves this method; the success flag and failure text of the result
            // are dropped.
            return result.Subscriptions;
        }

        /// <summary>
        /// Unlike GetSubscriptionsForPresentity, the whole result is returned, so callers can check
        /// whether the call succeeded.
        /// </summary>
        public SubscribePresentityStatusArgs GetSubscriptionsBySubscriber(string sSubscriber, Permissions ePermission)
        {
            return Call("GetSubscriptionsBySubscriber", () =>
            {
                var request = new GetSubscriptionsBySubscriberRequest();
                request.subscriber = sSubscriber;
                request.permission = (int)ePermission;
                var subscriptions = new SubscribePresentityStatusArgs(true);
                subscriptions.Subscriptions = m_PresenceService.getSubscriptionsBySubscriber(request);
                return subscriptions;
            });
        }

        public GetMediaPresenceStatusResultArgs31 GetMediaPresenceStatus(string[] asPresentities, string sSubscriber)
        {
            return Call("GetMediaPresenceStatus", () =>
            {
                var request = new GetAggMediaPresenceStatusRequest();
                request.presentities = asPresentities;
                request.subscriber = sSubscriber;
                // The answer array goes straight into the result's constructor. For a failed call,
                // Call needs this type to have a (bool) or parameterless constructor to build the
                // unsuccessful result.
                return new GetMediaPresenceStatusResultArgs31(m_PresenceService.getAggMediaPresenceStatus(request));
            });
        }

        /// <summary>
        /// The location of the presentity; an entry with no value when the service can't be
        /// reached.
        /// </summary>
        public PresenceUserDataEntry GetUserLocation(string sPresentity)
        {
            // Starts as an empty entry, so neither a failed call nor a null result from the
            // service makes this method return null.
            PresenceUserDataEntry entry = new PresenceUserDataEntry();
            // Call's result is discarded; a failure is only traced by Call.
            Call("GetUserLocation", () =>
            {
                var request = new GetUserLocationRequest();
                request.presentity = sPresentity;
                // The ?? keeps the empty entry when the reply carries no result.
                entry = m_PresenceService.getUserLocation(request).result ?? entry;
                return new ServiceResultArgs(true);
            });
            return entry;
        }

        public PresenceUserDataEntry GetUserTimeZone(string sPresentity)
        {
            // Same pattern as GetUserLocation: an empty entry that the reply replaces only when it
            // carries a result.
            PresenceUserDataEntry entry = new PresenceUserDataEntry();
            Call("GetUserTimeZone", () =>
            {
                var request = new GetUserTimeZoneRequest();
                request.presentity = sPresentity;
                entry = m_PresenceService.getUserTimeZone(request).result ?? entry;
                return new ServiceResultArgs(true);
            });
            return entry;
        }

        /// <summary>
        /// Each Override method sends the value as given; null or empty strings are not checked
        /// here and go to the server as they are.
        /// </summary>
        public ResultArgs OverrideUserFreeFormNote(string sPresentity, string sFreeFormNote)
        {
            return Call("OverrideUserFreeFormNote", () =>
            {
                var request = new OverrideUserFreeFormNoteRequest();
                request.presentity = sPresentity;
                request.value = sFreeFormNote;
                m_PresenceService.overrideUserFreeFormNote(request);
                return new ServiceResultArgs(true);
            });
        }

        public ResultArgs OverrideUserLocation(string sPresentity, string sLocation)
        {
            return Call("OverrideUserLocation", () =>
            {
                var request = new OverrideUserLocationRequest();
                request.presentity = sPresentity;
                request.value = sLocation;
                m_PresenceService.overrideUserLocation(request);
                return new ServiceResultArgs(true);
            });
        }

        public ResultArgs OverrideUserTimeZone(string sPresentity, string sTimeZone)
        {
            return Call("OverrideUserTimeZone", () =>
            {
                var request = new OverrideUserTimeZoneRequest();
                request.presentity = sPresentity;
                request.value = sTimeZone;
                m_PresenceService.overrideUserTimeZone(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// From how many calls at once the user counts as busy.
        /// </summary>
        public ResultArgs SetUserPreferenceMaxCalls(string sPresentity, int iMaxCalls)
        {
            return Call("SetUserPreferenceMaxCalls", () =>
            {
                var request = new SetUserPreferenceMaxCallsRequest();
                request.presentity = sPresentity;
                // The count is not range-checked, so zero or negative values reach the server
                // unchanged.
                request.maxCalls = iMaxCalls;
                m_PresenceService.setUserPreferenceMaxCalls(request);
                return new ServiceResultArgs(true);
            });
        }
    }
}

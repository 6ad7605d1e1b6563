/*
 * Converts presence data between the web-service and event-broker types and the client-side
 * RemoteControlObjects types, field by field, with no state apart from a shared logger. The status
 * and media-status methods build new client objects from incoming service or event objects. The
 * full presence conversion reuses the media-status array conversion. The permission,
 * subscription-status and subscription-preference methods translate enum or integer codes in both
 * directions through switch statements, and each has a fallback for values it does not list.
 * Callers pick the overload by the source type they hold, and no call order is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;
using Presence31 = Siemens.Symphonia.Services.PresenceWebService31;
using PresenceManagement31 = Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using System.Text;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Presence
{
    using EventBroker = Siemens.Symphonia.Services.EventBrokerWebService;

    internal static class DataMapper
    {
        /// <summary>
        /// A single logger is shared by every method. It is used for debug traces of mapped
        /// presence and for the error logged when an integer permission cannot be parsed.
        /// </summary>
        private static ILogger log = LoggerFactory.GetCurrentClassLogger("ACCAI");

        //EventBroker
        //- V2PresenceStatusUpdateEvent
        internal static PresenceStatus mapODCStatusToClientStatus(EventBroker.V2PresenceStatusUpdateEvent status2Map)
        {
            // A null event yields null rather than an empty status. Otherwise only userStatus is
            // copied, so location, note and timezone keep the defaults of a new PresenceStatus.
            PresenceStatus result = null;

            if(null != status2Map)
            {
            result = new PresenceStatus();
            result.userStatus = status2Map.userStatus;
            }
            return result;
        }

        //EventBroker
        //- Presence
        //EventBroker SubscriberPresence
        //- PresenceMediaStatus
        internal static PresenceMediaStatus[] mapODCStatusToClientStatus(Presence31.PresenceMediaStatus[] status2Map)
        {
            // Null input gives null, but an empty array gives an empty array. Each entry is copied
            // into a new client object with its status and type, and the source order is kept.
            PresenceMediaStatus[] result = null;

            if (null != status2Map)
            {
                List<PresenceMediaStatus> lStatus = new List<PresenceMediaStatus>();
                foreach (Presence31.PresenceMediaStatus item in status2Map)
                {
                    PresenceMediaStatus oStatus = new PresenceMediaStatus();
                    oStatus.status = item.status;
                    oStatus.type = item.type;
                    lStatus.Add(oStatus);
                }
                result = lStatus.ToArray();

            }
            return result;
        }

        //EventBroker
        //- V2PresenceStatusUpdateEvent
        //- PresenceMediaStatus
        internal static PresenceMediaStatus[] mapODCStatusToClientStatus(EventBroker.PresenceMediaStatus[] status2Map)
        {
            // This is the same copy as the overload above, for event-broker media entries. The two
            // overloads differ only in the source element type, so a change to the copied fields
            // must be made in both.
            PresenceMediaStatus[] result = null;
            if (null != status2Map)
            {
                List<PresenceMediaStatus> lStatus = new List<PresenceMediaStatus>();
                foreach (EventBroker.PresenceMediaStatus item in status2Map)
                {
                    PresenceMediaStatus oStatus = new PresenceMediaStatus();
                    oStatus.status = item.status;
                    oStatus.type = item.type;
                    lStatus.Add(oStatus);
                }
                result = lStatus.ToArray();

            }
            return result;
        }

        //PresenceWebService31
        //- Presence
        internal static PresenceStatus2 mapOdcStatusToClientStatus2(Presence31.PresenceStatus odcStatus)
        {
            // Assumes odcStatus is not null, because its fields are read without a check.
            PresenceStatus2 client = new PresenceStatus2();

            client.location = odcStatus.location;
            string note = odcStatus.freeFormNote;
            // A null note leaves client.note at its default and skips the line-ending
            // normalization below.
            if (null != note)
            {
                // Do not differentiate between notes saved on ODC
                // vs. notes saved from UC-Ignite
                if(!note.Contains("\r\n"))
                {
                    // Only notes with no CRLF at all are converted. For example, "a\nb" becomes
                    // "a", Environment.NewLine, "b", while a note that already holds any CRLF is
                    // kept as is, even if it also has bare line feeds.
                    note = note.Replace("\n", Environment.NewLine);
                }
                client.note = note;
            }
            client.timezone = odcStatus.timeZone;
            client.userStatus = odcStatus.userStatus;
            //SMCBM20-365 SMCBM20-4387 map mediaStatus
            client.mediaStatus = mapODCStatusToClientStatus(odcStatus.mediaStatus);

            // This message is built and logged on every call, unlike the later methods, which
            // check log.DebugEnabled first. The mapped mediaStatus is not part of the message.
            log.Debug("PresenceInfo : location=" + client.location + " note=" + client.note + " timezone=" + client.timezone + " userStatus=" + client.userStatus.ToString());

            return client;
        }

        //EventBroker
        //- V2PresenceStatusUpdateEvent
        internal static UserPresenceInfo2 mapOdcPresenceUserStatusToClientUserPresenceInfo2(EventBroker.V2PresenceStatusUpdateEvent odcStatus)
        {
            // Only userId and userStatus are taken from the event. The location, note and timezone
            // written to the log are those of a fresh PresenceStatus.
            UserPresenceInfo2 client = new UserPresenceInfo2();

            client.userId = odcStatus.userId;
            client.status = new PresenceStatus();
            client.status.userStatus = odcStatus.userStatus;

            if (log.DebugEnabled)
                log.Debug("PresenceInfo : location=" + client.status.location + " note=" + client.status.note + " timezone=" + client.status.timezone + " userStatus=" + client.status.userStatus.ToString());

            return client;
        }

        //EventBroker, called in case of presence update (EB event)
        //V2PresenceStatusUpdateEvent
        internal static MediaPresenceInfo mapOdcMediaPresenceStatusToClientMediaPresenceInfo(EventBroker.V2PresenceStatusUpdateEvent odcStatus)
        {

            // Requires odcStatus and its mediaStatus array to be non-null, since the array length
            // is read directly. An empty array gives an empty status array.
            MediaPresenceInfo client = new MediaPresenceInfo();

            client.userID = odcStatus.userId;

            // The array is sized to the source so the index i walks both in step. For three event
            // entries, i runs 0, 1, 2 and fills every slot.
            client.status = new Siemens.OptiClient.RemoteControlObjects.PresenceMediaStatus[odcStatus.mediaStatus.Length];
            int i = 0;
            foreach (EventBroker.PresenceMediaStatus item in odcStatus.mediaStatus)
            {
                client.status[i] = new Siemens.OptiClient.RemoteControlObjects.PresenceMediaStatus();
                client.status[i].status = item.status;
                client.status[i].type = item.type;
                i++;
            }


            if(log.DebugEnabled)
            {
                // Collects one "type=..., status=..." pair per entry, separated by two spaces, so
                // the log line lists every media state inside the brackets.
                StringBuilder statusInfoBuilder = new StringBuilder();
                foreach (Siemens.OptiClient.RemoteControlObjects.PresenceMediaStatus item in client.status)
                {
                    statusInfoBuilder.Append("type=" + item.type.ToString() + ", status=" + item.status.ToString() + "  ");
                }
                log.Debug("MediaPresenceInfo : userId=" + client.userID + " mediaStates=[" + statusInfoBuilder + "]");
            }

            return client;
        }

        //PresenceWebService31
        //-Permissions
        internal static Siemens.OptiClient.RemoteControlObjects.Permission mapOdcPermissionToClientPermission(PresenceManagement31.Permissions permission)
        {
            // Starts from the zero value of the client enum, which is what any value not listed in
            // the switch returns.
            Siemens.OptiClient.RemoteControlObjects.Permission clientpermission = 0;
            switch (permission)
            {
                case PresenceManagement31.Permissions.DENIED:
                    clientpermission = Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_DENIED;
                    break;
                case PresenceManagement31.Permissions.PENDING:
                    clientpermission = Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_PENDING;
                    break;
                case PresenceManagement31.Permissions.ALLOWED:
                    clientpermission = Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_ALLOWED;
                    break;
                case PresenceManagement31.Permissions.ERROR:
                    // ERROR maps to PERMISSION_AUTOALLOWED, and mapClientPermissionToOdcPermission
                    // maps PERMISSION_AUTOALLOWED back to ERROR, so all four listed values
                    // round-trip.
                    clientpermission = Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_AUTOALLOWED;
                    break;
                default:
                    break;
            }
            return clientpermission;
        }

        //EventBroker
        //- V2PermissionStatusEvent
        // permission is Siemens.Symphonia.Services.PresenceWebService31.Permissions when called by EventBroker  bu value is equivalent with PresenceManagement31.Permissions
        internal static Siemens.OptiClient.RemoteControlObjects.Permission mapOdcPermissionToClientPermission(int permission) {

            // This is the fallback returned when parsing throws.
            Siemens.OptiClient.RemoteControlObjects.Permission clientpermission = Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_AUTOALLOWED;
            try
            {
                // The integer goes through its decimal text and a case-insensitive Enum.Parse,
                // then through the enum overload above. Enum.Parse accepts numeric strings even
                // for numbers the enum does not define, and such a value falls to that overload's
                // default branch.
                clientpermission = DataMapper.mapOdcPermissionToClientPermission((PresenceManagement31.Permissions)Enum.Parse(typeof(PresenceManagement31.Permissions), permission.ToString(), true));
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers always receive a Permission value.
                log.Error("Unable to convert ODC Permission = " + permission.ToString() + ", Exception = " + ex);
            }

            return clientpermission;
        }

        //PresenceWebService31
        //-Permissions
        //-Permissions PresenceManagement31.Permissions
        internal static PresenceManagement31.Permissions mapClientPermissionToOdcPermission(Siemens.OptiClient.RemoteControlObjects.Permission permission)
        {
            // ERROR is both the mapping of PERMISSION_AUTOALLOWED and the result for any client
            // value not listed.
            PresenceManagement31.Permissions odcpermission = PresenceManagement31.Permissions.ERROR;
            switch (permission)
            {
                case Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_DENIED:
                    odcpermission = PresenceManagement31.Permissions.DENIED;
                    break;
                case Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_PENDING:
                    odcpermission = PresenceManagement31.Permissions.PENDING;
                    break;
                case Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_ALLOWED:
                    odcpermission = PresenceManagement31.Permissions.ALLOWED;
                    break;
                case Siemens.OptiClient.RemoteControlObjects.Permission.PERMISSION_AUTOALLOWED:
                    odcpermission = PresenceManagement31.Permissions.ERROR;
                    break;
                default:
                    break;
            }
            return odcpermission;
        }

        //PresenceWebService31
        //-Permissions
        //-Permissions PresenceManagement31.Permissions
        internal static Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus mapOdcStatusToClientSubscriptionStatus(int odcStatus)
        {
            // The integer is compared with the numeric values of PresenceManagement31.Permissions.
            // ERROR, and any other number, falls to the default and reads as
            // SUBSCRIPTION_STATUS_PENDING.
            Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus status = Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_PENDING;
            switch (odcStatus)
            {
                case (int)PresenceManagement31.Permissions.DENIED:
                    status = Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_DENIED;
                    break;
                case (int)PresenceManagement31.Permissions.PENDING:
                    status = Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_PENDING;
                    break;
                case (int)PresenceManagement31.Permissions.ALLOWED:
                    status = Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_ALLOWED;
                    break;

                default:
                    status = Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_PENDING;
                    break;
            }
            return status;
        }

        //PresenceWebService31
        //-Permissions
        //-Permissions PresenceManagement31.Permissions
        internal static PresenceManagement31.Permissions mapClientSubscriptionStatusToOdcPermission(Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus status)
        {
            // SUBSCRIPTION_STATUS_AUTOALLOWED and unlisted values both become ERROR. The method
            // above turns ERROR into SUBSCRIPTION_STATUS_PENDING, so AUTOALLOWED comes back as
            // PENDING after a round trip.
            PresenceManagement31.Permissions odcstatus = PresenceManagement31.Permissions.ERROR;
            switch (status)
            {
                case Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_DENIED:
                    odcstatus = PresenceManagement31.Permissions.DENIED;
                    break;
                case Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_PENDING:
                    odcstatus = PresenceManagement31.Permissions.PENDING;
                    break;
                case Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_ALLOWED:
                    odcstatus = PresenceManagement31.Permissions.ALLOWED;
                    break;
                case Siemens.OptiClient.RemoteControlObjects.SubscriptionStatus.SUBSCRIPTION_STATUS_AUTOALLOWED:
                    odcstatus = PresenceManagement31.Permissions.ERROR;
                    break;
                default:
                    break;
            }
            return odcstatus;
        }

        //PresenceWebService31
        //- PresenceSubscriberPresentityStatus
        internal static Siemens.OptiClient.RemoteControlObjects.Subscription[] mapOdcPresenceSubscriberPresentityStatusToClientSubscriptions(Presence31.PresenceSubscriberPresentityStatus[] odcSubscription, bool usePresentity)
        {

            // Null input gives an empty array rather than null, unlike the media-status overloads.
            if (null != odcSubscription)
            {
                Siemens.OptiClient.RemoteControlObjects.Subscription[] client = new Siemens.OptiClient.RemoteControlObjects.Subscription[odcSubscription.Length];
                for (int i = 0; i < odcSubscription.Length; i++)
                {
                    client[i] = new Subscription();
                    // usePresentity chooses which side of each pair becomes userId: the presentity
                    // when true, the subscriber when false.
                    if (usePresentity) client[i].userId = odcSubscription[i].presentity;
                    else client[i].userId = odcSubscription[i].subscriber;
                    // permission is an integer code here, converted through
                    // mapOdcStatusToClientSubscriptionStatus.
                    client[i].status = DataMapper.mapOdcStatusToClientSubscriptionStatus(odcSubscription[i].permission);
                }
                return client;
            }

            return new Siemens.OptiClient.RemoteControlObjects.Subscription[0];

        }

        //PresenceWebService31
        //- PresenceSubscriberPresentityStatus
        internal static Siemens.OptiClient.RemoteControlObjects.SubscriptionPreference mapOdcPreferenceSubscriptionToClientPreferenceSubscription(int subscriptionPreference)
        {
            // Code 0 is BLOCKALL, 1 is ASK, and every other integer reads as AUTOALLOW.
            Siemens.OptiClient.RemoteControlObjects.SubscriptionPreference pref = SubscriptionPreference.AUTOALLOW;
            switch (subscriptionPreference)
            {
                case 0:
                    pref = SubscriptionPreference.BLOCKALL;
                    break;
                case 1:
                    pref = SubscriptionPreference.ASK;
                    break;
            }
            return pref;
        }

        //PresenceWebService31
        //- SubscriptionPreference
        //- SubscriptionPreference2
        internal static int mapClientPreferenceSubscriptionToOdcPreferenceSubscription(Siemens.OptiClient.RemoteControlObjects.SubscriptionPreference preference)
        {
            // This is the inverse of the method above: BLOCKALL gives 0, ASK gives 1, and
            // AUTOALLOW or any other value gives 2, which the method above maps back to AUTOALLOW.
            int pref = 2;
            switch (preference)
            {
                case Siemens.OptiClient.RemoteControlObjects.SubscriptionPreference.BLOCKALL:
                    pref = 0;
                    break;
                case Siemens.OptiClient.RemoteControlObjects.SubscriptionPreference.ASK:
                    pref = 1;
                    break;
            }
            return pref;
        }

    }
}

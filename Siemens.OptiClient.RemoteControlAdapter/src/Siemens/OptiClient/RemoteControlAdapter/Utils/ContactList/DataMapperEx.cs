/*
 * Maps each server user status to one of a fixed set of lowercase presence words. Several prefixed
 * families of statuses share each word, and any status not listed falls to the default.
 */
using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.ContactList
{
    /// <summary>
    /// Maps the server's user status to the presence text the contact card reads.
    /// </summary>
    internal static class DataMapperEx
    {
        internal static string mapToAPIState(UserStatus status)
        {
            switch (status)
            {
                // Each group of stacked case labels shares one return, so adding a status to a
                // group means adding its label above that group's return.
                case UserStatus.osc_Available:
                case UserStatus.ocsAvailable:
                case UserStatus.ST_Active:
                case UserStatus.Available: case UserStatus.Active: // the states Elmerio.OptiClient.ServletServices uses
                    return "available";
                case UserStatus.osc_Busy:
                case UserStatus.ocsBusy:
                case UserStatus.Busy: case UserStatus.Engaged:
                    return "busy";
                case UserStatus.osc_InMeeting:
                case UserStatus.ST_InMeeting:
                // InCall counts as in-a-meeting here, not in-a-call.
                case UserStatus.InCall:
                    return "in-a-meeting";
                case UserStatus.OCS_InACall:
                // CustomBusy maps to in-a-call rather than busy.
                case UserStatus.OnThePhone: case UserStatus.CustomBusy:
                    return "in-a-call";
                case UserStatus.osc_DoNotDisturb:
                case UserStatus.ocsDoNotDisturb:
                case UserStatus.ST_DND:
                case UserStatus.DoNotDisturb: case UserStatus.NoInterruptions:
                    return "donotdisturb";
                case UserStatus.osc_BeRightBack:
                case UserStatus.ocsBeRightBack:
                case UserStatus.osc_Away:
                case UserStatus.ocsAway:
                case UserStatus.ST_Away:
                // Other and CustomActive both map to away, as do the be-right-back states.
                case UserStatus.Away: case UserStatus.BeRightBack: case UserStatus.Other: case UserStatus.CustomActive:
                    return "away";
                // Only these two statuses give unavailable.
                case UserStatus.osc_Unavailable:
                case UserStatus.NotAvailable:
                    return "unavailable";
                case UserStatus.osc_Offline:
                case UserStatus.ST_Offline:
                case UserStatus.ocsAppearOffline:
                case UserStatus.Offline: case UserStatus.Invisible:
                    return "offline";
                // Any status with no label, including values later added to the enum, returns this
                // default text.
                default:
                    return "unknow";
            }
        }
    }
}

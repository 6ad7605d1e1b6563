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
                case UserStatus.osc_Available:
                case UserStatus.ocsAvailable:
                case UserStatus.ST_Active:
                    return "available";
                case UserStatus.osc_Busy:
                case UserStatus.ocsBusy:
                    return "busy";
                case UserStatus.osc_InMeeting:
                case UserStatus.ST_InMeeting:
                    return "in-a-meeting";
                case UserStatus.OCS_InACall:
                    return "in-a-call";
                case UserStatus.osc_DoNotDisturb:
                case UserStatus.ocsDoNotDisturb:
                case UserStatus.ST_DND:
                    return "donotdisturb";
                case UserStatus.osc_BeRightBack:
                case UserStatus.ocsBeRightBack:
                case UserStatus.osc_Away:
                case UserStatus.ocsAway:
                case UserStatus.ST_Away:
                    return "away";
                case UserStatus.osc_Unavailable:
                    return "unavailable";
                case UserStatus.osc_Offline:
                case UserStatus.ST_Offline:
                case UserStatus.ocsAppearOffline:
                    return "offline";
                default:
                    return "unknow";
            }
        }
    }
}

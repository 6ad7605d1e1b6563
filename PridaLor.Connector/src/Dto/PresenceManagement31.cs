/*
 * Presence states accepted by IConnector.SetUserPresenceStatus. Values from differently prefixed
 * schemes, ST_, OSC_ and OCS_, share one enum.
 */
namespace PridaLor.Connector.Dto
{
    public class PresenceManagement31
    {
        /// <summary>
        /// The values are not contiguous. ST_Unknown is -32768, the minimum of a 16-bit integer.
        /// Several ST_ values are bit patterns: ST_ActiveMobile 0x220 equals ST_Mobile 0x200
        /// combined with ST_Active 0x20.
        /// </summary>
        public enum UserStatus
        {
            ST_Unknown = -32768,
            OSC_Unknown = -1,
            ST_Offline = 0,
            OSC_DoNotDisturb = 1,
            OSC_BeRightBack = 2,
            OSC_Unavailable = 3,
            OSC_Busy = 4,
            OSC_InMeeting = 5,
            OSC_Offline = 6,
            OSC_Away = 7,
            ST_InMeeting = 8,
            OSC_Available = 0xA,
            ST_Active = 0x20,
            ST_NotUsing = 0x40,
            ST_Away = 0x60,
            ST_DND = 0x80,
            ST_Mobile = 0x200,
            ST_ActiveMobile = 0x220,
            OCS_Unknown = 1500,
            OCS_Available = 3500,
            OCS_Busy = 6500,
            OCS_donotdisturb = 9500,
            OCS_BeRightBack = 12500,
            OCS_Away = 15500,
            ST_DontCare = 0x4000,
            OCS_AppearOffline = 18500
        }
    }
}

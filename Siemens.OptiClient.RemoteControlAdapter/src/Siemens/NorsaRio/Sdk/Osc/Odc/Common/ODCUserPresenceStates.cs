using System.Linq;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Common
{
    /// <summary>
    /// This class holds the constant values of the user presence states of the supported presence systems
    /// </summary>
    public class ODCUserPresenceStates
    {
        #region SYMPHONIA VALUES
        /// <summary>
        /// Represent the OSC user status no Interruption constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_NO_INTERRUPTIONS = 1;

        /// <summary>
        /// Represent the OSC user status be right back constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_BE_RIGHT_BACK = 2;

        /// <summary>
        /// Represent the OSC user status away constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_AWAY = 3;

        /// <summary>
        /// Represent the OSC user status busy constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_BUSY = 4;

        /// <summary>
        /// Represent the OSC user status in meeting constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_IN_MEETING = 5;

        /// <summary>
        /// Represent the OSC user status unavailable constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_UNAVAILABLE = 7;

        /// <summary>
        /// Represent the OSC user status available constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_AVAILABLE = 10;

        /// <summary>
        /// Represent the OSC user status in a call constant value
        /// </summary>
        public const int PRIDALOR_USER_STATUS_INACALL = 12;
        #endregion
        #region SYMPHONIA STATE CODES
        /// <summary>
        /// Represent the ST user status in meeting constant value
        /// </summary>
        public const int ST_USER_STATUS_IN_MEETING = 0x8;

        /// <summary>
        /// Represent the ST user status dnd constant value
        /// </summary>
        public const int ST_USER_STATUS_DND = 0x80;

        /// <summary>
        /// Represent the ST user status offline constant value
        /// </summary>
        public const int ST_USER_STATUS_OFFLINE = 0x0;

        /// <summary>
        /// Represent the ST user status active constant value
        /// </summary>
        public const int ST_USER_STATUS_ACTIVE = 0x20;

        /// <summary>
        /// Represent the ST user status not using constant value
        /// </summary>
        public const int ST_USER_STATUS_NOT_USING = 0x40;

        /// <summary>
        /// Represent the ST user status away constant value
        /// </summary>
        public const int ST_USER_STATUS_AWAY = 0x60;

        /// <summary>
        /// Represent the ST user status mobile constant value
        /// </summary>
        public const int ST_USER_STATUS_MOBILE = 0x200;

        /// <summary>
        /// Represent the ST user status active from mobile constant value
        /// </summary>
        public const int ST_USER_STATUS_ACTIVE_MOBILE = 0x220;

        /// <summary>
        /// Represent the ST user status unknown constant value
        /// </summary>
        public const int ST_USER_STATUS_UNKNOWN = -0x8000;

        /// <summary>
        /// Represent the ST user status dontCare constant value
        /// </summary>
        public const int ST_USER_STATUS_DONTCARE = 0x4000;
        #endregion
        #region OCS_SIP_STATE_CODES
        /// <summary>
        /// Represents OCS user status online constant value
        /// </summary>
        public const int OCS_USER_STATUS_ONLINE = 3500;

        /// <summary>
        /// Represents OCS user status IDLE online constant value
        /// </summary>
        public const int OCS_USER_STATUS_IDLE_ONLINE = 5000;

        /// <summary>
        /// Represents OCS user status BUSY constant value
        /// </summary>
        public const int OCS_USER_STATUS_BUSY = 6500;

        /// <summary>
        /// Represents OCS user status IDLE BUSY constant value
        /// </summary>
        public const int OCS_USER_STATUS_IDLE_BUSY = 8000;

        /// <summary>
        /// Represents OCS user status DND constant value
        /// </summary>
        public const int OCS_USER_STATUS_DND = 9500;

        /// <summary>
        /// Represents OCS user status BERIGHT BACK constant value
        /// </summary>
        public const int OCS_USER_STATUS_BE_RIGHT_BACK = 12500;

        /// <summary>
        /// Represents OCS user status away constant value
        /// </summary>
        public const int OCS_USER_STATUS_AWAY = 15500;

        /// <summary>
        /// Represents OCS user status offline constant value
        /// </summary>
        public const int OCS_USER_STATUS_OFFLINE = 18500;

        /// <summary>
        /// Represents OCS user status in a call constant value
        /// </summary>
        public const int OCS_USER_STATUS_INACALL = 20500;

        /// <summary>
        /// Represents OCS user status unknown constant value
        /// </summary>
        public const int OCS_USER_STATUS_UNKNOWN = -1;
        #endregion
    }
}

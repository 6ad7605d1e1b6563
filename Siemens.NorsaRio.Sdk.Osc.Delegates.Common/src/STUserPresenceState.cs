/*
 * Defines the fixed set of ST presence states as shared instances with ids 3000 to 3009. Each id
 * is also published as a constant, so it can be used where a compile-time value is needed, such as
 * a switch case. The private constructor makes these ten fields the only STUserPresenceState
 * objects, and getUserPresenceState in the base class returns them by code.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

public class STUserPresenceState : UserPresenceState
{
    public const int USER_STATUS_UNKNOWN_ID = 3000;

    public const int USER_STATUS_IN_MEETING_ID = 3001;

    public const int USER_STATUS_DND_ID = 3002;

    public const int USER_STATUS_OFFLINE_ID = 3003;

    public const int USER_STATUS_ACTIVE_ID = 3004;

    public const int USER_STATUS_NOT_USING_ID = 3005;

    public const int USER_STATUS_AWAY_ID = 3006;

    public const int USER_STATUS_MOBILE_ID = 3007;

    public const int USER_STATUS_ACTIVE_MOBILE_ID = 3008;

    public const int USER_STATUS_DONTCARE_ID = 3009;

    /// <summary>
    /// Equality is by id alone, so this instance equals any UserPresenceState built with 3000.
    /// getUserPresenceState has no case for 3000 and returns null for it, so this state is reached
    /// only through this field.
    /// </summary>
    public static STUserPresenceState USER_STATUS_UNKNOWN = new STUserPresenceState(3000, "USER_STATUS_UNKNOWN");

    public static STUserPresenceState USER_STATUS_IN_MEETING = new STUserPresenceState(3001, "USER_STATUS_IN_MEETING");

    public static STUserPresenceState USER_STATUS_DND = new STUserPresenceState(3002, "USER_STATUS_DND");

    public static STUserPresenceState USER_STATUS_OFFLINE = new STUserPresenceState(3003, "USER_STATUS_OFFLINE");

    public static STUserPresenceState USER_STATUS_ACTIVE = new STUserPresenceState(3004, "USER_STATUS_ACTIVE");

    public static STUserPresenceState USER_STATUS_NOT_USING = new STUserPresenceState(3005, "USER_STATUS_NOT_USING");

    public static STUserPresenceState USER_STATUS_AWAY = new STUserPresenceState(3006, "USER_STATUS_AWAY");

    public static STUserPresenceState USER_STATUS_MOBILE = new STUserPresenceState(3007, "USER_STATUS_MOBILE");

    public static STUserPresenceState USER_STATUS_ACTIVE_MOBILE = new STUserPresenceState(3008, "USER_STATUS_ACTIVE_MOBILE");

    public static STUserPresenceState USER_STATUS_DONTCARE = new STUserPresenceState(3009, "USER_STATUS_DONT_CARE");

    private STUserPresenceState(int id, string name)
        : base(id, name)
    {
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen
{
    /// <summary>
    /// The numeric values are fixed, so keep them when adding members.
    /// </summary>
    public enum NotificationType
    {
        NOTIFICATION_TYPE_UNKNOWN = 0,
        NOTIFICATION_TYPE_EMAIL = 1,
        NOTIFICATION_TYPE_POPUP = 2,
        NOTIFICATION_TYPE_CALL_USER = 3,
        MESSAGE_BASED = 4,
        SYNCHRONOUS = 5,
        HYBRID = 6,
        NOTIFICATION_TYPE_IM = 7,
        CALLBACK = NOTIFICATION_TYPE_CALL_USER,
        EMAIL = NOTIFICATION_TYPE_EMAIL,
        IM = NOTIFICATION_TYPE_IM,
        NONE = NOTIFICATION_TYPE_UNKNOWN
    }
}

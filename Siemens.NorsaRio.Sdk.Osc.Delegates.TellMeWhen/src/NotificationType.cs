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
        NONE = NOTIFICATION_TYPE_UNKNOWN,
        BlinkingState = 8, // the presence icon blinks
        // the names the Outlook add-in's tell-me-when providers use
        Event = NOTIFICATION_TYPE_POPUP,
        Popup = NOTIFICATION_TYPE_POPUP,
        POPUP = NOTIFICATION_TYPE_POPUP,
        Email = NOTIFICATION_TYPE_EMAIL,
        None = NOTIFICATION_TYPE_UNKNOWN,
        UNKNOWN = NOTIFICATION_TYPE_UNKNOWN,
        STATUS_AVAILABLE = NOTIFICATION_TYPE_UNKNOWN // an observation known only from its event (in the Outlook add-in)
    }
}

namespace PridaLor.Connector.Dto
{
    /// <summary>
    /// Conference user states of the mail API; the values are the ConferencingConstants.USERSTATE_*
    /// codes (present is USERSTATE_JOINED, queuing USERSTATE_ENTERING, inactive USERSTATE_UNKNOWN).
    /// </summary>
    public enum ConferenceUserStateDTO
    {
        cUSPresent = 1301,

        cUSQueuing = 1305,

        cUSInactive = 1306
    }
}

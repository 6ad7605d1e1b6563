namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// The features a license profile grants or refuses. NONE stands for a client permission name
    /// with no API feature.
    /// </summary>
    public enum Feature
    {
        NONE,
        CONFERENCE,
        CALL_RECORDING,
        IM,
        MEETME,
        PRESENCE,
        RULES,
        VIDEO,
        VOICEMAIL,
        WEB_CONFERENCE,
        XPRESSIONS,
        OPENCONFERENCE,
        MANAGE_CALENDAR
    }
}

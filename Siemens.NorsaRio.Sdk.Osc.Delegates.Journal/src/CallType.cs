/*
 * Call types for journal records, numbered implicitly from CALLTYPE_UNKNOWN at 0 through Queue at
 * 18, with Internal continuing at 10 after CALLTYPE_NO.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public enum CallType
    {
        CALLTYPE_UNKNOWN,
        CALLTYPE_ESTABLISHED,
        CALLTYPE_CONFERENCE,
        CALLTYPE_NOREPLY,
        CALLTYPE_BUSY,
        CALLTYPE_INTERNAL_BUSY,
        CALLTYPE_REDIRECTED,
        CALLTYPE_ISPICKED,
        CALLTYPE_HASPICKED,
        CALLTYPE_NO,
        Internal,
        InternalRedirected,
        Local,
        LocalConference,
        PublicIncoming,
        PublicOutgoing,
        PublicIncomingSignaled,
        QBE,
        Queue,
        /// <summary>
        /// Unknown shares value 0 with CALLTYPE_UNKNOWN, which is also the default of an unassigned
        /// CallType field.
        /// </summary>
        Unknown = CALLTYPE_UNKNOWN,
    }
}

/*
 * Call directions; Incoming and Outgoing alias DIRECTION_INCOMING (1) and DIRECTION_OUTGOING (2),
 * and Internal is 3.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public enum CallDirection
    {
        DIRECTION_UNKNOWN ,
        DIRECTION_INCOMING,
        DIRECTION_OUTGOING,
        Internal,
        Incoming = DIRECTION_INCOMING,
        Outgoing = DIRECTION_OUTGOING,
    }
}

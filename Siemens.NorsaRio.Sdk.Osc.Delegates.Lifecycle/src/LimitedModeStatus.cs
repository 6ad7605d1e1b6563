/*
 * Only two distinct values exist: CONNECTED is 0 and DISCONNECTED_LIMITEDMODE is 1, and every
 * other name aliases one of them.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public enum LimitedModeStatus
    {
        CONNECTED,
        DISCONNECTED_LIMITEDMODE,
        DISCONNECTED = DISCONNECTED_LIMITEDMODE,
        AVAILABLE = CONNECTED,
        UNAVAILABLE = DISCONNECTED_LIMITEDMODE,
        REACHABLE = CONNECTED,
        UNREACHABLE = DISCONNECTED_LIMITEDMODE,
    }
}

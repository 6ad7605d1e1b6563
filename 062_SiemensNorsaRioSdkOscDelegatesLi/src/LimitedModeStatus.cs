namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    /// <summary>
    /// The polled counterpart of onLimitedModeStatusChanged; CONNECTED corresponds to limitedMode
    /// being false.
    /// </summary>
    public enum LimitedModeStatus
    {
        CONNECTED,
        DISCONNECTED_LIMITEDMODE,
    }
}

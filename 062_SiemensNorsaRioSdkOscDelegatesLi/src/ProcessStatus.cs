namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public enum ProcessStatus
    {
        STARTED, // Process is started
        STOPPED // Process is stopped
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public enum ProcessStatus
    {
        STARTED, // Process is started
        STOPPED, // Process is stopped
        NOT_RUNNING = STOPPED // Process is not running
    }
}

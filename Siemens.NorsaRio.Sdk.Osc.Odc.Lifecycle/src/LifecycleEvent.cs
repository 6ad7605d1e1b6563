using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// Base class for lifecycle events.
    /// </summary>
    public class LifecycleEvent : Event
    {
    }
}

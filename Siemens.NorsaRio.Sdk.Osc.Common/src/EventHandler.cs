using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Common
{
    /// <summary>
    /// Receives the events of the type it has been subscribed for.
    /// </summary>
    public interface EventHandler
    {
        void handleEvent(Event evt);
    }
}

/*
 * Subclass of AbstractEventProcessor that declares only a public parameterless constructor.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    internal class PresenceEventProcessor : AbstractEventProcessor
    {
        public PresenceEventProcessor()
        {
        }
    }
}

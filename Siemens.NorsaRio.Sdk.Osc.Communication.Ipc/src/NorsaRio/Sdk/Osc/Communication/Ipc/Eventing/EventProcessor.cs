/*
 * Contract for a per-event-group processor: handles an Event and accepts EventDispatcher targets.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    public interface EventProcessor
    {
        void processEvent(Event evt);
        void addEventDispatcher(EventDispatcher dispatcher);
    }
}

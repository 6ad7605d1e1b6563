/*
 * Receiver of Event objects, attached to processors through EventProcessor.addEventDispatcher.
 */
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    public interface EventDispatcher
    {
        void dispatchEvent(Event evt);
    }
}

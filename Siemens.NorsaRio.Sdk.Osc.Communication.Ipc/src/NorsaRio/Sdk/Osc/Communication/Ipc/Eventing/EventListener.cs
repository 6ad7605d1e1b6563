/*
 * Callback that receives each Event EventHandlerImpl takes out of an incoming IpcMsg.
 */
using Siemens.OptiClient.RemoteControlObjects;


namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Eventing
{
    public interface EventListener
    {
        void onEventReceived(Event evt);
    }
}

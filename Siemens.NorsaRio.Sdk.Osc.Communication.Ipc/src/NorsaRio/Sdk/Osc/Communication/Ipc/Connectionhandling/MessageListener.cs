/*
 * Callback that receives each IpcMsg PipeConnectionImpl deserializes from the pipe.
 */
using Siemens.OptiClient.RemoteControlObjects;


namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public interface MessageListener
    {
        void onMessageReceived(IpcMsg ipcMsg);
    }
}

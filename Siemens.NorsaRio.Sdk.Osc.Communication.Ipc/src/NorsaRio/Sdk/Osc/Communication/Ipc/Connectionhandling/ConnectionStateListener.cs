/*
 * Callback that receives the new client-side ConnectionState after PipeConnectionImpl records it.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public interface ConnectionStateListener
    {
        void onConnectionStateChanged(ConnectionState state);
    }
}

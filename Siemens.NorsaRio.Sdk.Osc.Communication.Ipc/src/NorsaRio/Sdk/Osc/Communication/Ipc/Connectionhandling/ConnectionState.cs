/*
 * Client-side link state, mirrored from the Net.Ipc enum by PipeConnectionImpl.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{
    public enum ConnectionState
    {
        DISCONNECTED,
        CONNECTED,
    }
}

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public enum ConnectionStatus
    {
        CONNECTED, // OSC client is connected
        DISCONNECTED, // OSC client is disconnected
        ESTABLISHED = CONNECTED, // the IPC connection is established
        CLOSED = DISCONNECTED, // the IPC connection is closed
        NOT_CONNECTED = DISCONNECTED // OSC client is not connected
    }
}

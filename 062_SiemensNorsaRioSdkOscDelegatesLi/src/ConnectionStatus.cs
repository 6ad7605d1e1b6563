namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public enum ConnectionStatus
    {
        CONNECTED, // OSC client is connected
        DISCONNECTED // OSC client is disconnected
    }
}

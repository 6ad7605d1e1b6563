/*
 * Two-value link state passed to IConnectionStateListener callbacks in this namespace.
 */
namespace Siemens.Net.Ipc
{
    public enum ConnectionState
    {
        DISCONNECTED,
        CONNECTED
    }
}

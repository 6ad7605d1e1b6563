/*
 * Callback that receives the new ConnectionState from an observed connection.
 */
namespace Siemens.Net.Ipc
{
    public interface IConnectionStateListener
    {
        void onConnectionStateChanged(ConnectionState state);
    }
}

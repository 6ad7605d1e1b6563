/*
 * Registration contract for adding and removing IConnectionStateListener subscribers to connection
 * state changes.
 */
namespace Siemens.Net.Ipc
{
    internal interface IConnectionObserver
    {
        void addConnectionStateListener(IConnectionStateListener listener);
        void removeConnectionStateListener(IConnectionStateListener listener);
    }
}

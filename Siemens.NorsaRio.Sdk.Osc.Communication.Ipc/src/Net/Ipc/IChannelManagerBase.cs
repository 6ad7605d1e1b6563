/*
 * Lifecycle operations for a channel manager: initialize, stop, wake and server channel removal.
 */
namespace Siemens.Net.Ipc
{
    public interface IChannelManagerBase
    {
        void     Initialize();
        void     Stop();
        void     WakeUp();
        void     RemoveServerChannel(object param);
    }
}

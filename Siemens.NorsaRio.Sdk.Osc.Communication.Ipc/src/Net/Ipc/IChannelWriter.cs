/*
 * Sink that sends one message string over a channel.
 */
namespace Siemens.Net.Ipc
{
    public interface IChannelWriter
    {
        void  Write(string xmlMsg);
    }
}

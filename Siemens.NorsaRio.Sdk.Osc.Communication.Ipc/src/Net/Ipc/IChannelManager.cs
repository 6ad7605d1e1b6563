namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Channel manager of the one-way server pipes: every message read by a pipe is passed to
    /// handleMessage.
    /// </summary>
    public interface IChannelManager : IChannelManagerBase, IMessageListener
    {
    }
}

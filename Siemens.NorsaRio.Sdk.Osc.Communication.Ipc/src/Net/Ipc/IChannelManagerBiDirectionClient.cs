namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Channel manager of the client side of the two-way pipes: every reply or event read on the
    /// connect-back pipe is passed to handleMessage.
    /// </summary>
    public interface IChannelManagerBiDirectionClient : IChannelManagerBase, IMessageListener
    {
    }
}

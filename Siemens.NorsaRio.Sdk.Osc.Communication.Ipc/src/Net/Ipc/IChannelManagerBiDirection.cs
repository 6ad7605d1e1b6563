namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Channel manager of the server side of the two-way pipes. Its pipes pass every request,
    /// together with the channel to answer on, to the manager as IRequestHandler.
    /// </summary>
    public interface IChannelManagerBiDirection : IChannelManagerBase
    {
    }
}

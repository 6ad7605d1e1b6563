/*
 * Server callbacks for client connect and disconnect, each passing that client's IChannelWriter.
 */
using Siemens.Net.Ipc;


namespace Siemens.Net.Ipc.NamedPipeServer
{
    public interface IServerConnectionObserver
    {
		void OnClientConnected(IChannelWriter channel);
		void OnClientDisconnected(IChannelWriter channel);
    }
}

using System;

namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Interface for the object, that was bound to a specific channel.
    /// The channel manager call HandleRequest in case of a client request.
    /// </summary>
    public interface IRequestHandler
    {
        ///<summary>
        ///This method is invoked by the Channel Manager in case of a client request.
        ///</summary>
        ///
        void HandleRequest(IChannelWriter channel, String request);
        void HandleRequest(IChannelWriter channel, String request,string clientIdentifier);

    }
}

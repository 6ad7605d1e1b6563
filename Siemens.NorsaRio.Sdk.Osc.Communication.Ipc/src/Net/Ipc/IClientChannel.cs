using System;
using System.IO;

namespace Siemens.Net.Ipc
{

    /// <summary>
    /// Client channel interface.
    /// </summary>
    public interface IClientChannel : IDisposable
    {
        /// <summary>
        /// Calling the server method synchronously and returning the first string from response stream as result.
        /// </summary>
        /// <param name="request"> The parameter as a string. </param>
        /// <returns> The result as a string. </returns>
        string HandleRequest(string request);

        /// <summary>
        /// Calling the server method synchronously and returning the result as a string.
        /// </summary>
        /// <param name="request"> The parameter as a stream. </param>
        /// <returns> The result as a string. </returns>
        string HandleRequest(Stream request);

        /// <summary>
        /// Calling the server method synchronously. 
        /// </summary>
        /// <param name="request"> The parameter as an object. This object will be serialized.</param>
        /// <returns> The deserialized result as an object.</returns>
        object HandleRequest(object request);

        /// <summary>
        /// Create a new (not connected) client channel object. Returns a new object of the same type with similar stream objects.
        /// This method is for asynchronous invocation of the method <see cref="HandleRequest"/>
        /// </summary>
        IClientChannel Create();
    }
}

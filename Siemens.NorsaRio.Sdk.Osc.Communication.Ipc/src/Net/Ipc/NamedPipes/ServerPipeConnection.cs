using System;
using System.IO;
using System.IO.Pipes;

namespace Siemens.Net.Ipc.NamedPipes
{
    /// <summary>
    /// The server end of a named pipe. The pipe is created, and can be found by clients, as soon as
    /// the object is built; Connect then waits for one client. Several instances may share a name,
    /// each serving one client.
    /// </summary>
    public sealed class ServerPipeConnection : APipeConnection
    {
        private NamedPipeServerStream serverStream;

        /// <summary>
        /// Creates the server end of the pipe.
        /// </summary>
        /// <param name="name">name of the pipe</param>
        /// <param name="outBuffer">size of the output buffer</param>
        /// <param name="inBuffer">size of the input buffer</param>
        /// <param name="maxReadBytes">longest message Read returns</param>
        /// <exception cref="InterProcessIOException">if the pipe cannot be created</exception>
        public ServerPipeConnection(string name, uint outBuffer, uint inBuffer, int maxReadBytes)
            : base(name)
        {
            this.maxReadBytes = maxReadBytes;
            try
            {
                SetState(InterProcessConnectionState.Creating);
                this.serverStream = new NamedPipeServerStream(name, PipeDirection.InOut,
                    NamedPipeServerStream.MaxAllowedServerInstances, PipeTransmissionMode.Byte,
                    PipeOptions.None, (int)inBuffer, (int)outBuffer);
                SetState(InterProcessConnectionState.Created);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is NotSupportedException)
            {
                SetState(InterProcessConnectionState.Error);
                throw new InterProcessIOException("Error creating pipe " + name + ": " + e.Message, 0, e);
            }
        }

        protected override PipeStream Stream
        {
            get { return this.serverStream; }
        }

        /// <summary>
        /// Blocks until a client has connected.
        /// </summary>
        /// <exception cref="InterProcessIOException">if waiting for the client fails</exception>
        public override void Connect()
        {
            CheckIfDisposed();
            try
            {
                SetState(InterProcessConnectionState.WaitingForClient);
                this.serverStream.WaitForConnection();
                SetState(InterProcessConnectionState.ConnectedToClient);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                SetState(InterProcessConnectionState.Error);
                throw new InterProcessIOException("Error waiting for a client on pipe " + Name + ": " + e.Message, 0, e);
            }
        }

        /// <summary>
        /// Drops the current client; the pipe stays and can wait for the next client.
        /// </summary>
        public void Disconnect()
        {
            CheckIfDisposed();
            SetState(InterProcessConnectionState.Disconnecting);
            try
            {
                if (this.serverStream.IsConnected)
                {
                    this.serverStream.Disconnect();
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidOperationException)
            {
                // the client has already gone
            }
            SetState(InterProcessConnectionState.Disconnected);
        }

        /// <summary>
        /// Closes the pipe; it can not be used again.
        /// </summary>
        public override void Close()
        {
            SetState(InterProcessConnectionState.Closing);
            if (this.serverStream != null)
            {
                this.serverStream.Dispose();
            }
            SetState(InterProcessConnectionState.Closed);
        }
    }
}

using System;
using System.IO;
using System.IO.Pipes;

namespace Siemens.Net.Ipc.NamedPipes
{
    /// <summary>
    /// The client end of a named pipe. When a write finds the pipe broken, the connection state
    /// listener (if any) is told DISCONNECTED before the write throws.
    /// </summary>
    public sealed class ClientPipeConnection : APipeConnection
    {
        /// <summary>
        /// Time a connect waits for a server pipe of the name, in milliseconds.
        /// </summary>
        private const int CONNECT_TIMEOUT = 2000;

        private NamedPipeClientStream clientStream;
        private IConnectionStateListener connectionStateListener;

        /// <param name="name">name of the server pipe to connect to</param>
        /// <param name="listener">told when the connection is found broken; may be null</param>
        public ClientPipeConnection(string name, IConnectionStateListener listener)
            : base(name)
        {
            this.connectionStateListener = listener;
        }

        protected override PipeStream Stream
        {
            get { return this.clientStream; }
        }

        /// <summary>
        /// Connects to the server pipe.
        /// </summary>
        /// <exception cref="InterProcessIOException">2 if no server pipe of the name accepts the
        /// connection within the connect timeout</exception>
        public override void Connect()
        {
            CheckIfDisposed();
            SetState(InterProcessConnectionState.ConnectingToServer);
            NamedPipeClientStream stream = new NamedPipeClientStream(".", Name, PipeDirection.InOut, PipeOptions.None);
            try
            {
                stream.Connect(CONNECT_TIMEOUT);
            }
            catch (Exception e) when (e is TimeoutException || e is IOException || e is UnauthorizedAccessException || e is InvalidOperationException)
            {
                stream.Dispose();
                SetState(InterProcessConnectionState.Error);
                throw new InterProcessIOException("Unable to connect to pipe " + Name + ": " + e.Message, InterProcessIOException.ERROR_FILE_NOT_FOUND, e);
            }
            this.clientStream = stream;
            SetState(InterProcessConnectionState.ConnectedToServer);
        }

        /// <summary>
        /// Connects to the server pipe if it can.
        /// </summary>
        /// <returns>true if connected</returns>
        public bool TryConnect()
        {
            try
            {
                Connect();
                return true;
            }
            catch (InterProcessIOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Closes the connection; the server end reads the end of the pipe.
        /// </summary>
        public override void Close()
        {
            SetState(InterProcessConnectionState.Closing);
            NamedPipeClientStream stream = this.clientStream;
            this.clientStream = null;
            if (stream != null)
            {
                stream.Dispose();
            }
            SetState(InterProcessConnectionState.Closed);
        }

        protected override void OnWriteFailed()
        {
            if (this.connectionStateListener != null)
            {
                this.connectionStateListener.onConnectionStateChanged(ConnectionState.DISCONNECTED);
            }
        }
    }
}

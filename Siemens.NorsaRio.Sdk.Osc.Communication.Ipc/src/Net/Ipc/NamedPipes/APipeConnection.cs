using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;

namespace Siemens.Net.Ipc.NamedPipes
{
    /// <summary>
    /// What the server and the client end of a named pipe share. A message on the pipe is a 4-byte
    /// length (little endian) followed by that many bytes of UTF-8 text, so both ends must use
    /// these classes.
    /// </summary>
    public abstract class APipeConnection : IInterProcessConnection
    {
        /// <summary>
        /// Source of the NativeHandle values; every connection in the process gets its own number.
        /// </summary>
        private static int handleCounter = 0;

        private readonly int nativeHandle;
        private readonly object writeLock = new object();
        private volatile InterProcessConnectionState state = InterProcessConnectionState.NotSet;

        /// <summary>
        /// Name of the pipe.
        /// </summary>
        protected string Name;

        /// <summary>
        /// A message longer than this is read and dropped: Read returns null.
        /// </summary>
        protected int maxReadBytes = Int32.MaxValue;

        protected bool disposed;

        protected APipeConnection(string name)
        {
            this.Name = name;
            this.nativeHandle = Interlocked.Increment(ref handleCounter);
        }

        /// <summary>
        /// The open stream, or null while not connected.
        /// </summary>
        protected abstract PipeStream Stream { get; }

        /// <summary>
        /// A number unique to this connection within the process; the pipe managers use it as the
        /// key of the pipe.
        /// </summary>
        public int NativeHandle
        {
            get { return this.nativeHandle; }
        }

        public InterProcessConnectionState GetState()
        {
            return this.state;
        }

        protected void SetState(InterProcessConnectionState newState)
        {
            this.state = newState;
        }

        public abstract void Connect();

        public abstract void Close();

        /// <summary>
        /// Blocks until a whole message has arrived and returns it as text.
        /// </summary>
        /// <exception cref="InterProcessIOException">109 when the other end has closed the pipe</exception>
        public string Read()
        {
            byte[] bytes = ReadBytes();
            if (bytes == null)
            {
                return null;
            }
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Blocks until a whole message has arrived and returns its bytes, or null when it is longer
        /// than the maximum read size.
        /// </summary>
        /// <exception cref="InterProcessIOException">109 when the other end has closed the pipe</exception>
        public byte[] ReadBytes()
        {
            CheckIfDisposed();
            PipeStream stream = ConnectedStream();
            try
            {
                SetState(InterProcessConnectionState.Reading);
                byte[] lengthBytes = new byte[4];
                ReadFully(stream, lengthBytes);
                int length = BitConverter.ToInt32(lengthBytes, 0);
                if (length < 0)
                {
                    throw new InterProcessIOException("Invalid message length " + length + " read from pipe " + Name);
                }
                byte[] message = new byte[length];
                ReadFully(stream, message);
                SetState(InterProcessConnectionState.ReadData);
                if (length > this.maxReadBytes)
                {
                    return null;
                }
                return message;
            }
            catch (InterProcessIOException)
            {
                SetState(InterProcessConnectionState.Error);
                throw;
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                SetState(InterProcessConnectionState.Error);
                throw new InterProcessIOException("Error reading from pipe " + Name + ": " + e.Message, InterProcessIOException.ERROR_BROKEN_PIPE, e);
            }
        }

        /// <summary>
        /// Writes the text as one message.
        /// </summary>
        /// <exception cref="InterProcessIOException">232 when the other end has closed the pipe</exception>
        public void Write(string text)
        {
            WriteBytes(Encoding.UTF8.GetBytes(text ?? String.Empty));
        }

        /// <summary>
        /// Writes the bytes as one message and flushes the pipe. Writers on several threads do not
        /// interleave their messages.
        /// </summary>
        /// <exception cref="InterProcessIOException">232 when the other end has closed the pipe</exception>
        public void WriteBytes(byte[] bytes)
        {
            CheckIfDisposed();
            PipeStream stream = ConnectedStream();
            lock (this.writeLock)
            {
                try
                {
                    SetState(InterProcessConnectionState.Writing);
                    byte[] frame = new byte[4 + bytes.Length];
                    Array.Copy(BitConverter.GetBytes(bytes.Length), frame, 4);
                    Array.Copy(bytes, 0, frame, 4, bytes.Length);
                    stream.Write(frame, 0, frame.Length);
                    SetState(InterProcessConnectionState.WroteData);
                    SetState(InterProcessConnectionState.Flushing);
                    stream.Flush();
                    SetState(InterProcessConnectionState.FlushedData);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    SetState(InterProcessConnectionState.Error);
                    OnWriteFailed();
                    throw new InterProcessIOException("Error writing to pipe " + Name + ": " + e.Message, InterProcessIOException.ERROR_NO_DATA, e);
                }
            }
        }

        /// <summary>
        /// Called after a failed write, before the exception is thrown.
        /// </summary>
        protected virtual void OnWriteFailed()
        {
        }

        /// <summary>
        /// Throws ObjectDisposedException once Dispose has run.
        /// </summary>
        public void CheckIfDisposed()
        {
            if (this.disposed)
            {
                throw new ObjectDisposedException("Pipe " + Name);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                try
                {
                    Close();
                }
                catch (Exception)
                {
                    // nothing more to release
                }
                this.disposed = true;
            }
        }

        private PipeStream ConnectedStream()
        {
            PipeStream stream = Stream;
            if (stream == null || !stream.IsConnected)
            {
                throw new InterProcessIOException("Pipe " + Name + " is not connected", InterProcessIOException.ERROR_BROKEN_PIPE);
            }
            return stream;
        }

        private void ReadFully(Stream stream, byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int read = stream.Read(buffer, offset, buffer.Length - offset);
                if (read <= 0)
                {
                    throw new InterProcessIOException("Pipe " + Name + " was closed by the other end", InterProcessIOException.ERROR_BROKEN_PIPE);
                }
                offset += read;
            }
        }
    }
}

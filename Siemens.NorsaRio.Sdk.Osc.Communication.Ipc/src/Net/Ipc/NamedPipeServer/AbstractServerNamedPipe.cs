using System;
using System.Threading;
using Siemens.Net.Ipc.NamedPipes;
using PridaLor.Logger;

namespace Siemens.Net.Ipc.NamedPipeServer
{
    /// <summary>
    /// Represents the server side of a connection stream between 
    /// two named pipes.
    /// </summary>
    public abstract class AbstractServerNamedPipe : IDisposable, IChannelWriter
    {
        /// <summary>
        /// The thread which is used to listen on the named pipe.
        /// </summary>
        protected Thread PipeThread;

        /// <summary>
        /// Holds the tepe in which the data should be written.
        /// </summary>
        internal ServerPipeConnection PipeConnection;

        /// <summary>
        /// Holds the date and time of the last action performed.
        /// It used to see how long a pipe is idle.
        /// </summary>
        internal DateTime LastAction;

        /// <summary>
        /// Default Output Buffer Size for tese pipes
        /// </summary>
        protected const uint DEFAULT_OUTBUFFER_SIZE = 1024;

        /// <summary>
        /// Default Input Buffer Size for tese pipes
        /// </summary>
        protected const uint DEFAULT_INBUFFER_SIZE = 1024;

        /// <summary>
        /// Maximum Bytes Read for these pipes
        /// </summary>
        protected const int MAX_READ_BYTES = Int32.MaxValue;

        /// <summary>
        /// this value tells wether the curernt pipe has been disposed.
        /// </summary>
        protected bool disposed;

        /// <summary>
        /// The base channel manager.
        /// </summary>
        protected IChannelManagerBase baseChannelManager;

        /// <summary>
        /// The channel that will used to handle the reply messages.
        /// </summary>
        internal ReplyEventChannel replyChannel;

        /// <summary>
        /// The connection observer.
        /// </summary>
        protected IServerConnectionObserver connectionObserver;

        /// <summary>
        /// Holds the client identifier.
        /// </summary>
        protected string clientIdentifier;

        /// <summary>
        /// Starts the pipes listener
        /// </summary>
        internal abstract void PipeListener();

        /// <summary>
        /// Constructor for the Server Pipe.  Takes in the name
        /// for the NamedPipe it will create.
        /// </summary>
        /// <param name="name">Name of pipe.</param>
        /// <param name="manager">The channel manager.</param>
        /// <param name="conObserver">The connection observer.</param>
        public AbstractServerNamedPipe(string name, IChannelManagerBase manager, IServerConnectionObserver conObserver)
            : this(name, DEFAULT_OUTBUFFER_SIZE, DEFAULT_INBUFFER_SIZE, MAX_READ_BYTES, manager, conObserver)
        {
            // This runs after the chained constructor, so the pipe connection and the unstarted
            // thread already exist.
            LogDispatcher.Instance.prolix("Create the ServerPipeConnection using the defaults.");
        }

        /// <summary>
        /// Set to false only by Close, before the channel is removed from its manager.
        /// </summary>
        internal bool Listen = true;

        /// <summary>
        /// Constructor for the Server Pipe.  Takes in the name, and buffer 
        /// sizes for the NamedPipe it will create.
        /// </summary>
        /// <param name="name">Name of pipe.</param>
        /// <param name="outBuffer">Size of the buffer to write with.</param>
        /// <param name="inBuffer">Size of the buffer to write with.</param>
        /// <param name="maxReadBytes">Maximum you wish to read</param>
        /// <param name="manager">The channel manager.</param>
        /// <param name="conObserver">The connection observer.</param>
        internal AbstractServerNamedPipe(string name, uint outBuffer, uint inBuffer, int maxReadBytes, 
            IChannelManagerBase manager, IServerConnectionObserver conObserver)
        {
            LogDispatcher.Instance.prolix("Create the ServerPipeConnection. Pipe name: " + name);
            // The connection is created first because the thread name and Close both read its
            // NativeHandle.
            PipeConnection = new ServerPipeConnection(name, outBuffer, inBuffer, maxReadBytes);
            // Create a new thread
            LogDispatcher.Instance.heroic("Create a new Thread responsible to wait for client connections...");
            // The delegate binds to the subclass's PipeListener now, but it runs only after Start,
            // when the subclass constructor has finished.
            PipeThread = new Thread(PipeListener);
            PipeThread.SetApartmentState(ApartmentState.MTA);
            PipeThread.IsBackground = true;
            // The same NativeHandle is the key that RemoveServerChannel removes from the manager's
            // Pipes.
            PipeThread.Name = "Pipe Thread " + PipeConnection.NativeHandle;
            Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.InterProcessCommunicationFactory.AddToPipeThreadPool(PipeThread);
            // Update Last Action
            LastAction = DateTime.Now;

            this.baseChannelManager = manager;
            this.connectionObserver = conObserver;

            // Placeholder until a client identifies itself.
            this.clientIdentifier = "Unknown Client";
            LogDispatcher.Instance.heroic("leave");
        }

        /// <summary>
        /// Deconstructor for the Server Pipe.
        /// </summary>
        ~AbstractServerNamedPipe()
        {
            // Dispose(bool) does the same work whatever the value of disposing, including aborting
            // PipeThread.
            Dispose(false);
        }

        /// <summary>
        /// Connect the current pipe
        /// </summary>
        public void Connect()
        {
            LogDispatcher.Instance.prolix("Connect()");

            CheckIfDisposed();

            PipeConnection.Connect();
        }

        /// <summary>
        /// Disconnects the current pipe.
        /// </summary>
        public void Disconnect()
        {
            LogDispatcher.Instance.prolix("Disconnect()");

            CheckIfDisposed();

            PipeConnection.Disconnect();
        }

        /// <summary>
        /// Closes the current connection.
        /// </summary>
        protected void Close()
        {
            LogDispatcher.Instance.prolix("Close()");
            // A second Close throws ObjectDisposedException here, so the manager's channel count
            // is lowered only once.
            CheckIfDisposed();
            Listen = false;
            // NativeHandle is read before Dispose releases the connection. RemoveServerChannel
            // unboxes it as int, so it must box to an int.
            baseChannelManager.RemoveServerChannel(PipeConnection.NativeHandle);            
            this.Dispose();
        }

        /// <summary>
        /// Starts the WNPS pipe that listen connection from the client
        /// </summary>
        public void Start()
        {
            LogDispatcher.Instance.prolix("Start()");

            try
            {
                CheckIfDisposed();
                // Any exception, including ThreadStateException from a second Start, is logged and
                // not passed to the caller.
                PipeThread.Start();
            }
            catch (Exception ex)
            {
                LogDispatcher.Instance.error("Try to start a pipe listener thread on an already disposed pipe. {0}", ex);
            }
        }

        /// <summary>
        /// Stops the WNPS pipe
        /// </summary>
        public virtual void Stop()
        {
            LogDispatcher.Instance.prolix("Stop()");

            try
            {
                CheckIfDisposed();
                PipeThread.Abort();
            }
            catch (Exception ex)
            {
                LogDispatcher.Instance.error("Try to abort a pipe listener thread on an already disposed pipe. {0}", ex);
            }
        }

        /// <summary>
        /// Checks if the Server Pipe dispose has been called.
        /// </summary>
        protected void CheckIfDisposed()
        {
            LogDispatcher.Instance.heroic("CheckIfDisposed()");

            if (this.disposed)
            {
                throw new ObjectDisposedException("ServerNamedPipe");
            }
        }

        /// <summary>
        /// Provides a means to manually dispose the Server Pipe object, so
        /// the user doesn't have to wait for the Garbage Collector to
        /// eventaully dispose the object.
        /// </summary>
        public void Dispose()
        {
            LogDispatcher.Instance.heroic("Dispose()");
            Dispose(true);
            // Without this call the finalizer would run Dispose(false) later for an object that is
            // already disposed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the pipe connection and aborts the listener thread.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            LogDispatcher.Instance.heroic("Dispose(bool)");
            try
            {
                // The flag makes the release run at most once.
                if (!disposed)
                {
                    PipeConnection.Dispose();
                    // When this runs on PipeThread itself, Abort throws ThreadAbortException at
                    // once. It is caught below, but the runtime raises it again at the end of that
                    // catch block.
                    if (PipeThread != null) { PipeThread.Abort(); } 
                }
            }
            catch (ThreadAbortException)
            {
                // Ignore
            }
            catch (ThreadStateException)
            {
                // Ignore
            }
            catch (Exception e)
            {
                e.ToString();
            }

            // Also reached after a swallowed exception, so a release that failed is not retried.
            disposed = true;
        }

        /// <summary>
        /// Write data to the pipe connection.
        /// </summary>
        /// <param name="xmlMsg">The message to write.</param>
        public void Write(String xmlMsg)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

using System;
using PridaLor.Logger;
using Siemens.Net.Ipc.NamedPipes;
using Siemens.Net.Ipc.NamedPipeServer;

namespace Siemens.Net.Ipc.NamedPipeServer
{
	/// <summary>
    /// This class provides the communication with one interprocess-communication-layer-client.
	/// </summary>	
    public sealed class ServerNamedPipe : AbstractServerNamedPipe
	{
        private IChannelManager channelManager;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ServerNamedPipe(string name, IChannelManager manager, IServerConnectionObserver conObserver) 
            : this(name, DEFAULT_OUTBUFFER_SIZE, DEFAULT_INBUFFER_SIZE, Int32.MaxValue, manager, conObserver)
		{
		}

        internal ServerNamedPipe(string name, uint outBuffer, uint inBuffer, int maxReadBytes, IChannelManager manager, IServerConnectionObserver conObserver)
            : base(name, outBuffer, inBuffer, maxReadBytes, manager, conObserver)
        {
            this.channelManager = manager;
        }

		/// <summary>
		/// Finalizer.
		/// </summary>
		~ServerNamedPipe()
		{
			this.Dispose(false);
		}
        
        #region Pipe Listener Thread method
        /// <summary>
		/// The pipe listener job for those clients, which use only unidirectional communikation.
		/// That means, that no replies or events are waited for.
		/// </summary>
        /// <exception cref="InterProcessIOException">if any unexpected error occurs</exception>
		/// <exception cref="ObjectDisposedException">pipe connection object is already disposed</exception>
        /// 
        internal override void PipeListener()
		{
            LogDispatcher.Instance.prolix("PipeListener Thread is running.");
			this.CheckIfDisposed();
			try
			{
				while(this.Listen)
				{
                    LogDispatcher.Instance.heroic("Entered while loop");
					LastAction = System.DateTime.Now;
					string requestData = this.PipeConnection.Read();
					LastAction = System.DateTime.Now;
					// Only messages that are not blank reach the handler; a blank read gets an
					// error reply.
					if(requestData.Trim() != "")
					{
						// Handle Request: Find an appropriate handler registered by the communication layer and pass the data to it.
                        LogDispatcher.Instance.heroic("Pipe " + this.PipeConnection.NativeHandle + ": Pass received data to registered request handler...");
                        this.channelManager.handleMessage(requestData);
                        LogDispatcher.Instance.heroic("Pipe " + this.PipeConnection.NativeHandle + ": request handled");
					}
					else
					{
                        LogDispatcher.Instance.error("ServerNamedPipe.PipeListener received an invalid request.");
                        // Send a message to client indicating a wrong request. Content is undefined - just indication is sufficient
                        this.replyChannel.Write("Error: bad request");
                    }
				}
			}				
            catch (Exception e)
			{
                LogDispatcher.Instance.error("Caught an unexpected exception, details: {0}", e);
			}
            finally
            {
                // Runs on every exit, so the observer always hears of the disconnect before the
                // pipe is closed.
                this.connectionObserver.OnClientDisconnected(this.replyChannel);
                this.Close();
                LogDispatcher.Instance.heroic("PipeListener Thread method left. Thread terminates.");
            }
		}
		#endregion Pipe Listener Thread method

    } // class ServerNamedPipe
}

using System;
using System.Threading;
using System.Xml.Serialization;
using PridaLor.Logger;
using Siemens.Net.Ipc.NamedPipes;
using Siemens.Net.Ipc.MetaDataObjects;
using Siemens.Net.Ipc.NamedPipeServer;

namespace Siemens.Net.Ipc.NamedPipeServer
{
	/// <summary>
    /// This class provides the communication with one interprocess-communication-client second connections
	/// </summary>	
    public class ServerNamedPipeBiDirectionClient : AbstractServerNamedPipe
	{
        private bool running = false;
        private IChannelManagerBiDirectionClient channelManager;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// 
        public ServerNamedPipeBiDirectionClient(string name, IChannelManagerBiDirectionClient manager, IServerConnectionObserver conObserver) 
            : this(name, DEFAULT_OUTBUFFER_SIZE, DEFAULT_INBUFFER_SIZE, Int32.MaxValue, manager, conObserver)
		{
		}

        internal ServerNamedPipeBiDirectionClient(string name, uint outBuffer, uint inBuffer, int maxReadBytes, IChannelManagerBiDirectionClient manager, IServerConnectionObserver conObserver) 
            : base(name, outBuffer, inBuffer, maxReadBytes, manager, conObserver)
        {
            this.channelManager = manager;
        }

		/// <summary>
		/// Finalizer.
		/// </summary>
		~ServerNamedPipeBiDirectionClient()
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
            LogDispatcher.Instance.prolix("PipeListener Thread started");
            // Set before CheckIfDisposed, so a disposed pipe throws out with running left true.
            this.running = true;
			this.CheckIfDisposed();
			try
			{
				while(this.Listen)
				{
                    LastAction = System.DateTime.Now;
                    LogDispatcher.Instance.heroic("Await next reply or event...");
                    string requestData = this.PipeConnection.Read();
                    if(String.IsNullOrEmpty(requestData))
                       continue;
       						
                    LogDispatcher.Instance.heroic("Received reply or event. Content is:");
                    LogDispatcher.Instance.heroic(requestData);
                    LastAction = System.DateTime.Now;

                    if (requestData.Trim() != "")
					{
						// Handle Request: Find an appropriate handler registered by the communication layer and pass the data to it.
                        LogDispatcher.Instance.heroic("Pipe " + this.PipeConnection.NativeHandle + ": Pass received data to registered request handler...");
                        try
                        {
                            // Handler exceptions are logged and reading goes on, so one bad
                            // message does not drop the connection.
                            this.channelManager.handleMessage(requestData); // Pass it simply through.
                        }
                        catch (Exception)
                        {
                            LogDispatcher.Instance.error("Caught an exception caused by the invoked channel manager. Proceed with next reply or event.");
                        }
                        LogDispatcher.Instance.heroic("Pipe " + this.PipeConnection.NativeHandle + ": request handled");                        
					}
					else
					{
                        LogDispatcher.Instance.error("ServerNamedPipe.PipeListener received an invalid request.");
                    }
				}
			}				
            catch (Exception e)
			{
                LogDispatcher.Instance.prolix("Caught an unexpected exception, details: {0}", e);
			}
            
            try
            {
                LogDispatcher.Instance.prolix("Inform connection observer about a disconnected client.");
                // Called after every loop exit, including Stop, so the manager always resets its
                // server half.
                connectionObserver.OnClientDisconnected(replyChannel);
            }
            catch(Exception ioe)
            {
                LogDispatcher.Instance.error("OnClientDisconnected exception {0}", ioe);
            }

            try
            {
                PipeThread = null;
                Disconnect();
                Close();
            }
            catch(Exception ioe)
            {
                LogDispatcher.Instance.error("Close exception {0}", ioe);
            }
            LogDispatcher.Instance.heroic("PipeListener Thread method left. Thread terminates.");
            // The manager polls this to wait before it creates a replacement listener on the same
            // pipe name.
            this.running = false;
        }

        /// <summary>
        /// Return information if pipe listener thread is still running.
        /// </summary>
        /// 
        /// <returns>true, if thread evaluates pipe reads, false if thread has stopped</returns>
        internal bool IsRunning()
        {
            return this.running;
        }

        #endregion Pipe Listener Thread method

        public override void Stop()
        {
            base.Stop();
        }

        /// <summary>
        /// Sets the running state of the pipe listener.
        /// Called from server: closes thread which is stopped after dc message
        /// </summary>
        /// <param name="arg">new running state</param>
        public void Stop(bool arg)
        {
            this.running = arg;
        }
    }
}

/*
 * Serves one client over a bidirectional named-pipe link. The listener thread reads messages in a
 * loop. Until a reply channel exists, each message is treated as a MetaDataMsg carrying a
 * CreateClientConnectionRequest: the pipe name it names is opened as a ReplyEventChannel, kept as
 * the client identifier, and reported to the connection observer. Later messages go to the channel
 * manager's HandleRequest together with that reply channel. When the loop ends, the observer is
 * told of the disconnect, both pipes are closed, and the running flag is cleared for callers
 * polling isRunning.
 */
using System;
using System.Threading;

using PridaLor.Logger;
using Siemens.Net.Ipc.NamedPipes;
using System.Xml.Serialization;
using System.IO;
using Siemens.Net.Ipc.MetaDataObjects;
using Siemens.Net.Ipc.NamedPipeServer;

namespace Siemens.Net.Ipc.NamedPipeServer
{
	/// <summary>
	/// This class provides the communication with one interprocess-communication-client second connections
    /// 
        ///       _______________________________
        ///       |    Server                   |
        ///      quit <-- Client requests listen for events and replies
        ///       |---- events_replies_stream ->|
        ///       |<--- return type & data------|
        ///       |_____________________________|
        ///           1
        ///           |
        ///      1   \|/   many
        ///       _______________________________     
        ///       | Client                       |  
        ///  quit --> Server requests listen for events and replies
        ///       |<---- events_replies_stream--|
        ///       |---- return type & data----->|
        ///       |______________________________|
        /// 
	/// </summary>	
    public sealed class ServerNamedPipeBiDirection : AbstractServerNamedPipe
	{
        /// <summary>
        /// Typed as IChannelManagerBiDirection but cast to IRequestHandler for each request. A
        /// manager without that interface fails inside the per-request try, so each such request is
        /// only logged.
        /// </summary>
        private IChannelManagerBiDirection channelManager;
        /// <summary>
        /// Set true only after CheckIfDisposed succeeds, and cleared as the listener's last step,
        /// after all cleanup in the finally block.
        /// </summary>
        private bool running = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ServerNamedPipeBiDirection(string name, IChannelManagerBiDirection manager, IServerConnectionObserver conObserver)
            : this(name, DEFAULT_OUTBUFFER_SIZE, DEFAULT_INBUFFER_SIZE, Int32.MaxValue, manager, conObserver)
		{
		}

        internal ServerNamedPipeBiDirection(string name, uint outBuffer, uint inBuffer, int maxReadBytes, IChannelManagerBiDirection manager, IServerConnectionObserver conObserver) 
            : base(name, outBuffer, inBuffer, maxReadBytes, manager, conObserver)
        {
            this.channelManager = manager;
        }

		/// <summary>
		/// Finalizer.
		/// </summary>
		~ServerNamedPipeBiDirection()
		{
			this.Dispose(false);
		}

        #region Pipe Listener Thread method
        /// <summary>
		/// The pipe listener job.
		/// </summary>
        /// <exception cref="InterProcessIOException">if any unexpected error occurs</exception>
		/// <exception cref="ObjectDisposedException">pipe connection object is already disposed</exception>
        /// 
        internal override void PipeListener()
		{
            LogDispatcher.Instance.prolix("PipeListener Thread is running...");
			this.CheckIfDisposed();
            this.running = true;
			try
			{
				// Listen is also cleared when the reply connection cannot be created, so the loop
				// ends after that iteration.
				while(this.Listen)
				{
					LastAction = System.DateTime.Now;
					LogDispatcher.Instance.heroic("Await next request...");
                    // Read is assumed to block until data arrives. Null or empty results loop
                    // straight back without updating LastAction a second time.
                    string requestData = this.PipeConnection.Read();
                      if(String.IsNullOrEmpty(requestData))
                       continue;
       						
                    LogDispatcher.Instance.heroic("Received reply or event.");
                    LogDispatcher.Instance.heroic(requestData);
                    LastAction = System.DateTime.Now;
					// Whitespace-only data is the only input that reaches the else branch, because
					// empty data was already skipped.
					if(requestData.Trim() != "")
					{
						// Handle Request: Find an appropriate handler registered by the communication layer and pass the data to it.
						if(this.replyChannel != null)
						{
                            LogDispatcher.Instance.heroic("Pipe " + this.PipeConnection.NativeHandle + ": Pass received data to registered request handler...");
                            // Matching is a plain substring test on the raw XML, not a
                            // deserialized type check. Any request whose text contains this name
                            // gets the fixed reply below and is not passed to the handler.
                            if (!requestData.Contains("ReleaseClientConnectionRequest"))
                            {
                                // A handler exception is caught per message, so one bad request
                                // does not end the listener.
                                try
                                {
                                    ((IRequestHandler)this.channelManager).HandleRequest(this.replyChannel, requestData, this.clientIdentifier);
                                }
                                catch (Exception handlerEx)
                                {
                                    LogDispatcher.Instance.error("Caught an exception caused by the invoked channel manager, proceed with next reply or event. Cause: {0}", handlerEx);
                                }
                            }
                            else
                            {
                                try
                                {
                                    this.replyChannel.Write("This will kill you!");
                                }
                                catch (Exception writeEx)
                                {
                                    LogDispatcher.Instance.error("Caught an exception while sending termination message to client, details: {0}", writeEx);
                                }
                            }
							LogDispatcher.Instance.heroic("Pipe " + this.PipeConnection.NativeHandle + ": request handled");
						}
						else
						{
                            // With no reply channel yet, the message is taken as the connect-back
                            // handshake.
                            try
                            {
							    // Initial request. Establish reply connection.
							    LogDispatcher.Instance.heroic("Received initial request. Try to establish reply connection...");
							    this.replyChannel = this.createReplyEventingConnection(requestData);
							    // A null result means the data was valid XML but not a
							    // CreateClientConnectionRequest. The reply channel then stays
							    // null, and the next message is again treated as the handshake.
							    if(this.replyChannel != null) 
							    {
								    this.connectionObserver.OnClientConnected(this.replyChannel);
							    }
                            }
                            catch (Exception createEx)
                            {
                                // This also catches malformed XML from Deserialize and a failed
                                // Connect in the ReplyEventChannel constructor. Both end the
                                // listener rather than retrying.
                                LogDispatcher.Instance.error("Caught an exception while creating reply connection, details: {0}", createEx);
                                this.Listen = false;
                            }
						}
					}
					else
					{
                        LogDispatcher.Instance.heroic("ServerNamedPipe.PipeListener received an invalid request.");
                        // Send a message to client indicating a wrong request. Content is undefined - just indication is sufficient
                        this.replyChannel.Write("Error: bad request");
                    }
				}

            }				
            catch (Exception e)
			{
                InterProcessIOException ioe = e as InterProcessIOException;
                // Error code 109 is logged at prolix level, as the text says, as a normal end of
                // the client side. Every other failure is logged as an error.
                if (ioe != null && ioe.ErrorCode == 109)
                {
                    LogDispatcher.Instance.prolix("Client side of the pipe was ended (" + ioe.ErrorCode + ")");
                }
                else
                {
				    LogDispatcher.Instance.error("Caught an unexpected exception, details: {0}", e);
                }
			}
            finally
            {
                try
                {
                    // Disconnect is reported only if a handshake ever succeeded. The observer
                    // hears about it before the reply channel is closed.
                    if (this.replyChannel != null)
                    {
                        this.connectionObserver.OnClientDisconnected(this.replyChannel);
                        this.replyChannel.Close();
                    }
                    this.PipeThread = null;
                    // This runs even when the handshake never completed, so the server pipe is
                    // always closed once the loop exits.
                    this.Close();
                }
                catch (Exception e)
                {
                    LogDispatcher.Instance.error("Caught an unexpected exception in finalize block, details: {0}", e);
                }
            }
            LogDispatcher.Instance.heroic("PipeListener Thread method left. Thread terminates.");
            this.running = false;
        }

        /// <summary>
        /// Create the write-only-reply pipe connection on client side.
        /// </summary>
        /// <param name="rawData">data containing the pipe name of the client side reply connection</param>
        /// <returns>reply connection write handle</returns>
        private ReplyEventChannel createReplyEventingConnection(string rawData)
        {
            ReplyEventChannel replyChannel = null;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MetaDataMsg));
            TextReader reader;
			MetaDataMsg msg = null;

            reader = new StringReader(rawData);
            LogDispatcher.Instance.prolix("Try to deserialize retrieved data to an IPCMsg...");
            // The 'as' cast yields null for a different root type. Malformed XML instead throws,
            // and the caller handles that.
            msg = xmlSerializer.Deserialize(reader) as MetaDataMsg;
            if(msg != null)
            {
                CreateClientConnectionRequest request = msg.Item as CreateClientConnectionRequest;
                if (request != null)
                {
                    // The ReplyEventChannel constructor connects at once, so the client's receive
                    // pipe must already be waiting here.
                    replyChannel = new ReplyEventChannel(new ClientPipeConnection(request.pipeName, null));
                    // Recorded only on a valid request, then passed with every later request to
                    // HandleRequest to identify this client.
                    this.clientIdentifier = request.pipeName;
                }
                else
                {
                    LogDispatcher.Instance.error("Received invalid data(no CreateClientConnectionRequest).");
                }
            }
            else
            {
                LogDispatcher.Instance.error("Received invalid data(no IPCMsg). Expected a meta data request containing the name of the pipe to establish the client side pipe conmnection.");
            }
            return replyChannel;
        }
        
        /// <summary>
        /// Return information if pipe listener thread is still running.
        /// </summary>
        /// 
        /// <returns>true, if thread evaluates pipe reads, false if thread has stopped</returns>
        internal bool isRunning()
        {
            // Callers can poll this to wait for the listener to finish before building a
            // replacement pipe.
            return this.running;
        }

        #endregion Pipe Listener Thread method

    } // class ServerNamedPipeBiDirection
}

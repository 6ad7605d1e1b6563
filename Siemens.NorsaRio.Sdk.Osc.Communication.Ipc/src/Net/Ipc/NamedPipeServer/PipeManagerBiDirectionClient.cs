using System;
using System.IO;
using System.Threading;
using PridaLor.Logger;
using Siemens.Net.Ipc.MetaDataObjects;
using Siemens.Net.Ipc.NamedPipes;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Security.AccessControl;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Siemens.Net.Ipc.NamedPipeServer
{
    /// <summary>
    /// Channel manager for a client communication layer.
    /// </summary>    
    public class PipeManagerBiDirectionClient : AbstractPipeManager, IChannelManagerBiDirectionClient, IConnectionStateListener
    {
          
        /// <summary>
        /// First time when starting interprocess communication. 
        /// We have to sync the name of the pipe server on client side.
        /// Thats why there is a short wait.
        ///
        /// Wait for a minimum of 500 ms before check the connection to
        /// the server pipe 
        /// 
        /// 
        /// Wert wurde auf 500ms reduziert, bei drei alternativen nummern
        /// blieben die Pipe Verbindungen hängen
        /// 
        /// </summary>

        private const int INITIAL_PIPE_SYNC_DELAY = 500;

        /// <summary>
        /// Wait for a minumum of 5 seconds to connect to the server pipe
        /// after any error.
        /// </summary>
        private const int ERROR_PIPE_SYNC_DELAY = 5000;

        /// <summary>
        /// wait for a minumum of 5 seconds while reconnecting to server pipe
        /// </summary>
        private const int RECONNECT_PIPE_SYNC_DELAY = 5000;

        /// <summary>
        /// Thread to operate the pipe connect to a requesting client.
        /// </summary>
        private Thread pipeConnectThread;

        /// <summary>
        /// Pipe which waits for the own client to request a pipe 
        /// connect-back request.
        /// </summary>
        private ServerNamedPipeBiDirectionClient serverNamedPipeBiDirectionClient;

        /// <summary>
        /// Pipe which sends TCD client initiated requests and receives 
        /// its result.
        /// </summary>
        private ClientPipeConnection sendConnection;

        /// <summary>
        /// Receives every message read from the connect-back pipe; may be null, in which case
        /// handleMessage drops the message.
        /// </summary>
        private IMessageListener messageListener;
        /// <summary>
        /// Told the combined state on every call to correlateServerAndClientState, even when it has
        /// not changed.
        /// </summary>
        private IConnectionStateListener connectionStateLister;

        /// <summary>
        /// Sent to the host in the CreateClientConnectionRequest; the host opens its reply pipe by
        /// this name, so it must match the name the connect-back server pipe is created with.
        /// </summary>
        private string pipeNameReceive;

        /// <summary>
        /// Set by the connect-back pipe callbacks; the reported state is CONNECTED only while this
        /// and clientPipeConnected are both true.
        /// </summary>
        private bool serverPipeConnected = false;
        private bool clientPipeConnected = false;
        /// <summary>
        /// Last combined value, kept only to log whether a new correlation changed anything.
        /// </summary>
        private bool correlatedPipeConnectionState = false;
        private object connectionObserverLock = new object();
        private object pipeheartBeatTimerLock = new object();

        /// <summary>
        /// Static, so a second instance created in reconnect mode replaces the timer reference held
        /// by the first.
        /// </summary>
        private static Timer timer;

        /// <summary>
        /// The first ping waits 5 minutes (300000 ms) after construction; later pings follow every
        /// 3 minutes (180000 ms).
        /// </summary>
        private int heartBeatInitialTimer = 300000;//5 minutes
        private int heartBeatTimer = 180000;//3 minutes
        private bool heartBeatFirstTime = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <remarks>
        /// Server and client type must be initialized in a symmetric way.
        /// </remarks>
        /// <param name="pipeName">The name of the pipe.</param>
        /// <param name="pipeNameReceive">The name of the CM pipe to accept an incoming connection request.</param>
        /// <param name="listenerToCall">Instance of client side message handler, which will be notified about incoming messages.</param>
        /// <param name="conStateListener">Instance of client side connection state listener eg. to inform, if the pipe connection has broken.</param>
        public PipeManagerBiDirectionClient(string pipeName, string pipeNameReceive, IMessageListener listenerToCall, IConnectionStateListener conStateListener) : base(pipeName)
        {
            // The base class reports connect and disconnect through this observer, so the client
            // and server halves feed the same state correlation.
            serverConnectionObserver = this;
            this.messageListener = listenerToCall;
            this.connectionStateLister = conStateListener;
            this.pipeNameReceive = pipeNameReceive;
            //start the timer only if pipe mode is aware of reconnect

            if (ReconnectPipeMode() == true)
            {
                // AutoReset keeps it firing; the first elapse switches it to the shorter regular
                // interval.
                timer = new Timer(heartBeatInitialTimer);
                timer.Elapsed += OnPipeHeartBeatTimerElapsed;
                timer.AutoReset = true;
                timer.Enabled = true;
                LogDispatcher.Instance.heroic("Add-in heart beat pipe timer started");
            }
                
        }


        void OnPipeHeartBeatTimerElapsed(object source, ElapsedEventArgs e)
        {
            // Serializes elapses, because System.Timers raises Elapsed on pool threads and a slow
            // write can overlap the next tick.
            lock (pipeheartBeatTimerLock)
            {
                //switch to the regular interval only on first time
                if (heartBeatFirstTime)
                {
                    // Stop and Start around the change make the new interval count from now.
                    timer.Stop();
                    timer.Interval = heartBeatTimer;
                    timer.Start();

                    heartBeatFirstTime = false;
                }

                try
                {
                    LogDispatcher.Instance.heroic("PipeHeartBeatTimerElapsed");

                    // Writing is the only liveness check here; a broken pipe shows up as an
                    // exception from Write.
                    if (sendConnection != null)
                        sendConnection.Write("ping");
                }
                catch (Exception exc)
                {
                    LogDispatcher.Instance.error("Caught an unexpected exception while testing the pipe (pipe must be reopened), details: {0}", exc);
                    LogDispatcher.Instance.heroic("Pipe will be recreated - pipe heart beat detection");

                    //ensure the serverside is closed
                    serverPipeConnected = false;
                    //ensure the clientside is closed
                    sendConnection = null;

                    correlateServerAndClientState();
                }
            }
            
        }


        /// <exception cref="InterProcessIOException">
        /// in case of any unknown trouble with communication or resources
        /// </exception>
        /// <exception cref="IPCTrafficException">
        /// in case of broken communication
        /// </exception>
        internal override void Start()
        {
            // Local variables shadow the fields; this clientPipeConnected only selects the longer
            // 5 second wait before a reconnect.
            int pipeSyncDelay = INITIAL_PIPE_SYNC_DELAY;
            bool clientPipeConnected = true;

            try
            {
                LogDispatcher.Instance.prolix("Connection handling thread started.");
                while (this.listen)
                {
                    // Cleanup
                    int[] pipeIdx = new int[this.Pipes.Keys.Count];
                    // Keys are copied first because RemoveServerChannel changes Pipes during the
                    // loop.
                    this.Pipes.Keys.CopyTo(pipeIdx, 0);
                    if (this.Pipes.Keys.Count > 2)
                    {
                        LogDispatcher.Instance.heroic("Try to cleanup outdated instances... Current count: " + Pipes.Keys.Count);
                    }
                    foreach (int idx in pipeIdx)
                    {
                        ServerNamedPipeBiDirectionClient pipe = (ServerNamedPipeBiDirectionClient)this.Pipes[idx];
                        if (pipe == null)
                            continue;
                        // Determine the state of the pipe inside
                        InterProcessConnectionState ipcState = InterProcessConnectionState.NotSet;
                        if (pipe != null)
                        {
                            ipcState = pipe.PipeConnection.GetState();
                        }
                        // Determine the last access on the pipe
                        Boolean pipeIdle = System.DateTime.Now.Subtract(pipe.LastAction).Milliseconds > PIPE_MAX_STUFFED_TIME;
                        // Pipes still waiting for the host to connect are left alone in both
                        // branches.
                        if (pipe != null && pipeIdle && ipcState != InterProcessConnectionState.WaitingForClient)
                        {
                            LogDispatcher.Instance.heroic("Idle pipe found: " + idx);
                            // Inform the client-side Pipe Listener Thread
                            pipe.Listen = false;
                            // Try to do so-called warm stop, that is to interrupt an blocking connect()-call on the connect-back pipe:
                            pipe.Stop();
                            // Stop the pipes working thread
                            pipe.Stop(false);
                            // Release and Remove the pipe
                            this.RemoveServerChannel(pipe.PipeConnection.NativeHandle);
                        }
                        // Check for pipes, that remain in the list and contain a ServerNamedPipe, 
                        // but where the pipe has been closed on the client side
                        else if (sendConnection == null && ipcState != InterProcessConnectionState.WaitingForClient)
                        {
                            LogDispatcher.Instance.heroic("Removing pipe: " + idx + " state: " + ipcState.ToString());
                            // Inform the client-side Pipe Listener Thread
                            pipe.Listen = false;
                            // Try to do so-called warm stop, that is to interrupt an blocking connect()-call on the connect-back pipe:
                            pipe.Stop();
                            // Stop the pipes working thread
                            pipe.Stop(false);
                            // Release and Remove the pipe
                            this.RemoveServerChannel(pipe.PipeConnection.NativeHandle);

                        }
                    }
                    // Runs until a send connection exists; each pass either starts the
                    // connect-back listener or tries to connect to the host pipe.
                    while (this.sendConnection == null && this.listen)
                    {
                        try
                        {
                            if (this.pipeConnectThread == null)
                            {
                                // numChannels is raised when the listener thread starts; only with
                                // no channel is a new listener built.
                                if (this.numChannels < 1)
                                {
                                    // If the connection to the CmClient stops
                                    // we must initialize the delay for other client connection attempts
                                    // with the INITIAL_PIPE_SYNC_DELAY.
                                    pipeSyncDelay = INITIAL_PIPE_SYNC_DELAY;
                                    if (this.serverNamedPipeBiDirectionClient != null)
                                    {
                                        LogDispatcher.Instance.heroic("Waiting for termination of PipeListener Thread.");
                                        bool listenerRunning = this.serverNamedPipeBiDirectionClient.IsRunning();
                                        // A new listener for the same pipe name must not be
                                        // created while the previous listener thread is still
                                        // reading.
                                        while (listenerRunning)
                                        {
                                            Thread.Sleep(100);
                                            listenerRunning = this.serverNamedPipeBiDirectionClient.IsRunning();
                                        }
                                        LogDispatcher.Instance.heroic("PipeListener Thread has terminated.");
                                    }
                                    LogDispatcher.Instance.prolix("There is no instance available. Create one instance of ServerNamedPipeBiDirectionClient.");
                                    this.serverNamedPipeBiDirectionClient = new ServerNamedPipeBiDirectionClient(pipeNameReceive, this, this);
                                    try
                                    {
                                        LogDispatcher.Instance.heroic("Create Pipe Connect Thread and wait for client connection.");

                                        this.pipeConnectThread = new Thread(new ThreadStart(this.waitingForPipeConnection));
                                        // The thread is a background thread, so it does not keep
                                        // the process alive during a blocking connect.
                                        this.pipeConnectThread.SetApartmentState(ApartmentState.MTA);
                                        this.pipeConnectThread.IsBackground = true;
                                        this.pipeConnectThread.Name = "Pipe Connect Thread";
                                        this.pipeConnectThread.Start();
                                        InterProcessCommunicationFactory.AddToPipeThreadPool(this.pipeConnectThread);
                                        Interlocked.Increment(ref this.numChannels);
                                        LogDispatcher.Instance.heroic("Increment number of channels: " + numChannels);
                                    }
                                    catch (Exception e)
                                    {
                                        LogDispatcher.Instance.error("Caught an exception while initializing communication layer. Stop work. Details: {0}", e);
                                        this.pipeConnectThread = null;
                                        // If the thread cannot be started, the whole manager stops
                                        // rather than retrying.
                                        this.Stop();
                                    }
                                }
                            }
                            else
                            {
                                LogDispatcher.Instance.prolix("Server Pipe Connect Thread is active. Try to connect to the server pipe of the client.");
                                try
                                {
                                    // After a previous connection we need a greater delay or we will fail 
                                    if (!clientPipeConnected)
                                    {
                                        try
                                        {
                                            Thread.Sleep(RECONNECT_PIPE_SYNC_DELAY);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    // A connection will throw an exception, if the server is not available
                                    sendConnection = new ClientPipeConnection(this.PipeName, this);
                                    // Connect throws if the host pipe does not exist yet; the
                                    // catch below turns that into a retry.
                                    sendConnection.Connect();
                                    // This is only the write handle. It can be used by the server to send events or replies.
                                    // The server must know a (unique) name to create its own connection back to the client.
                                    this.sendPipeNameReceive();
                                    // Marks the client half connected; the reported state turns
                                    // CONNECTED only once the host has also connected back.
                                    onConnectionStateChanged(ConnectionState.CONNECTED);
                                    clientPipeConnected = false;
                                }
                                catch (Exception e)
                                {
                                    LogDispatcher.Instance.heroic("Error during initial connection to server pipe {0}", e);   
                                    // We need this to ensure the old pipehandle is not blocked
                                    // eg. state: pipewaitingforbroker, the dc on first pipe
                                    // will not avoided
                                    // so sendConnection will be set null to force pipe reinit
                                    
                                    if (sendConnection != null)
                                    {
                                        try
                                        {
                                            // Closing a half-open handle keeps it from blocking
                                            // the next connect attempt to the same pipe.
                                            sendConnection.Close();
                                            sendConnection.Dispose();
                                        }
                                        catch
                                        {
                                            //do nothing even in case of error
                                        }
                                        sendConnection = null;
                                    }

                                    // After a failure the next attempt waits 5 seconds instead of
                                    // 500 ms.
                                    pipeSyncDelay = ERROR_PIPE_SYNC_DELAY;
                                    
                                }
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            //rethrow in case of ThreadAbortException
                            throw;
                        }
                        catch (Exception e)
                        {
                            // Unable to connect or (something worse)
                            LogDispatcher.Instance.error("Caught an unexpected exception {0}", e);
                            pipeSyncDelay = ERROR_PIPE_SYNC_DELAY;
                        }
                        // wait for some delay before to reconnect
                        Thread.Sleep(pipeSyncDelay);
                    } // while (this.sendConnection == null)
                    this.Mre.Reset();
                    // Stop sets Mre, so this one-second wait ends early on shutdown.
                    bool signaled = this.Mre.WaitOne(1000, false);
                } // while(listen)
            }
            catch (ThreadAbortException tae)
            {
                LogDispatcher.Instance.heroic("Aborting thread. {0}", tae);
            }
            catch (Exception exc)
            {
                LogDispatcher.Instance.fatal("Caught an unexpected exception. Unable to await new client connections. {0}", exc);
            }

            // The Server Pipe connection is NULL now. Ensure to be ready for reconnect 
            serverPipeConnected = false;
            correlateServerAndClientState();
            LogDispatcher.Instance.heroic("Connection handling thread stopped.");
        }

        /// <summary>
        /// Stop Ipc.
        /// </summary>
        /// <remarks>
        /// Reset pipe channel pool and server manager object
        /// </remarks>
        public override void Stop()
        {
            LogDispatcher.Instance.prolix("Stop");

            // Stop while loop in thread procedure
            this.listen = false;

            // Eliminate pending listen call to server pipes.
            this.Mre.Set();

            try
            {
                this.listen = false;
                int[] pipeIdx = new int[this.Pipes.Keys.Count];
                this.Pipes.Keys.CopyTo(pipeIdx, 0);
                foreach (int idx in pipeIdx)
                {
                    ServerNamedPipeBiDirectionClient pipe = this.Pipes[idx] as ServerNamedPipeBiDirectionClient;
                    if (pipe != null)
                    {
                        pipe.Listen = false;               // Inform the Pipe Listener Thread
                        pipe.Stop();     // Try to do so-called warm stop, that is to interrupt an blocking peek()-call on the Pipe
                    }
                    else
                    {
                        LogDispatcher.Instance.error("Unable to stop server named pipe");
                    }
                }
                
                // One StopServerPipe call per counted channel, each on the same receive pipe name.
                for (int i = 0; i < this.numChannels; ++i)
                {
                    LogDispatcher.Instance.prolix("Stop server pipe");
                    this.StopServerPipe(this.pipeNameReceive);
                }
                LogDispatcher.Instance.prolix("Send release server pipe from blocking wait");
                // Sent on the send connection; it does nothing if that connection is already null.
                this.sendReleaseServerPipeFromBlockingWait();

                this.Pipes.Clear();
                // Mre is set to null, so the Start loop fails on its next Reset if it is still
                // running.
                this.Mre.Close();
                this.Mre = null;
            }
            catch (Exception e)
            {
                LogDispatcher.Instance.error("Caught an unexpected exception while trying to stop IPC communication. {0}", e);
            }
        }

        /// <summary>
        /// Callback for Pipe thread to forward received message to real message handler.
        /// </summary>
        /// 
        /// <param name="msg"></param>
        public void handleMessage(string msg)
        {
            if (messageListener != null)
            {
                messageListener.handleMessage(msg);
            }
        }

        /// <summary>
        /// Method to operate connect thread to connect to the client.
        /// </summary>
        private void waitingForPipeConnection()
        {
            try
            {
                // Connect to named pipe
                if (this.serverNamedPipeBiDirectionClient != null)
                {
                    // This call creates the server side of the pipe and blocks till it is connected to the client
                    LogDispatcher.Instance.heroic("######################################################################");
                    LogDispatcher.Instance.heroic(Thread.CurrentThread.Name + " is calling blocking PIPE connect method.");
                    LogDispatcher.Instance.heroic("######################################################################");
                    // Blocks until the host opens the pipe named pipeNameReceive; Stop interrupts
                    // it.
                    this.serverNamedPipeBiDirectionClient.Connect();
                    LogDispatcher.Instance.heroic("######################################################################");
                    LogDispatcher.Instance.heroic(Thread.CurrentThread.Name + " received a new client connection.");
                    LogDispatcher.Instance.heroic("######################################################################");
                    this.serverNamedPipeBiDirectionClient.LastAction = System.DateTime.Now;
                    // Start runs the listener thread, whose PipeListener reports disconnects
                    // through this manager.
                    this.serverNamedPipeBiDirectionClient.Start();
                    // Inform Client API, that a new request may be handled by the client-side pipe listener.
                    this.serverConnectionObserver.OnClientConnected(this.serverNamedPipeBiDirectionClient);
                    // Keyed by native handle, the same key Start uses when removing the pipe.
                    this.Pipes.Add(this.serverNamedPipeBiDirectionClient.PipeConnection.NativeHandle, this.serverNamedPipeBiDirectionClient);
                }
                else
                {
                    LogDispatcher.Instance.prolix("There is no valid ServerNamedPipeBiDirectionClient instance. Leave Thread.");
                }
            }
            catch (InterProcessIOException ioe)
            {
                try
                {
                    LogDispatcher.Instance.error("Caught InterProcessIOException {0}", ioe);
                    this.RemoveServerChannel(this.serverNamedPipeBiDirectionClient.PipeConnection.NativeHandle);
                    this.serverNamedPipeBiDirectionClient.Dispose();
                    // A failed connect stops the whole manager, not just this pipe.
                    this.Stop();
                }
                catch
                {
                    // Doesn't matter at this point.
                }
            }
            catch (ThreadAbortException tae)
            {
                LogDispatcher.Instance.heroic("thread aborted: {0}", tae);
            }
            catch (Exception e)
            {
                LogDispatcher.Instance.error("Caught an unexpected exception while waiting for client connection, details: {0}", e);
            }
            finally
            {
                // A null thread tells the Start loop it may build a new listener.
                this.pipeConnectThread = null;
            }
        }

        /// <summary>
        /// Send the name of the pipe on which the server shall send TCD replies 
        /// or events to the request pipe connection.
        /// </summary>
        private void sendPipeNameReceive()
        {
            CreateClientConnectionRequest request = new CreateClientConnectionRequest();
            // Always correlation id 1; a single request is sent per connection.
            request.correlationId = 1;
            request.pipeName = pipeNameReceive;
            MetaDataMsg msg = new MetaDataMsg();
            msg.Item = request;

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(MetaDataMsg));
            StringWriter stringWriter = new StringWriter();
            xmlSerializer.Serialize(stringWriter, msg);
            string xmlMsg = stringWriter.ToString();
            LogDispatcher.Instance.heroic("Writing to pipe: " + this.PipeName + ": " + xmlMsg);
            this.sendConnection.Write(xmlMsg);
        }

        /// <summary>
        /// Inform the pipe listener on server Thread to leave a possible (blocking) listen call.
        /// </summary>
        private bool sendReleaseServerPipeFromBlockingWait()
        {
            bool success = false;
            try
            {
                // Create Request
                ReleaseClientConnectionRequest request = new ReleaseClientConnectionRequest();
                // Pack to Meta data message using XML Serializer, transform to ASCII.
                MetaDataMsg msg = new MetaDataMsg();
                msg.Item = request;

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(MetaDataMsg));
                StringWriter stringWriter = new StringWriter();
                xmlSerializer.Serialize(stringWriter, msg);
                string xmlMsg = stringWriter.ToString();

                LogDispatcher.Instance.heroic("Writing to pipe: " + this.PipeName + ": " + xmlMsg);
                this.Write(xmlMsg);
            }
            catch (Exception e)
            {
                LogDispatcher.Instance.error("Caught an unexpected exception while sending the connect-back information, details: {0}", e);
            }

            // Always returns false; failures are only logged.
            return success;
        }

        /// <summary>
        /// Write a message to the server.
        /// </summary>
        /// 
        /// <param name="xmlMsg"></param>
        public void Write(string xmlMsg)
        {
            // Messages written while disconnected are dropped without notice.
            if (this.sendConnection != null)
            {
                this.sendConnection.Write(xmlMsg);
            }
        }

        /// <summary>
        /// Indicates a client connection of this specific server instance.
        /// This informs the callbackhandler(pipemanager) which pipeobject(server side) has received connection
        ///  
        /// </summary>
        /// 
        /// <param name="channel"></param>
        public override void OnClientConnected(IChannelWriter channel)
        {
            serverPipeConnected = true;
            correlateServerAndClientState();
        }

        public override void OnClientDisconnected(IChannelWriter channel)
        {
            // The host dropping its side ends the pair, so the send connection is closed too and
            // Start reconnects both directions.
            serverPipeConnected = false;

            // if server is disconnected, client is also 
            // sendconnection can be null, because client is disconnected already
            if (sendConnection != null)
            {
                try
                {
                    sendConnection.Close();
                    sendConnection.Dispose();
                }
                catch
                {
                    // Unable to close the write handle.
                }
                sendConnection = null;
            }

            correlateServerAndClientState(); 
        }


        /// <summary>
        /// Implements IConnectionStateListener
        ///
        /// if one state is disconnect only one callback will not generate complete disconnect
        /// because the method does not know the correlation with server
        /// </summary>
        /// <param name="state"></param>
        public void onConnectionStateChanged(ConnectionState state)
        {
            // Any state other than CONNECTED is treated as a disconnect of the client half.
            if (state == ConnectionState.CONNECTED)
            {
                clientPipeConnected = true;
            }
            else
            {

                // sendconnection can be null, because server is disconnected already
                if (sendConnection != null)
                {
                    try
                    {
                        sendConnection.Close();
                        sendConnection.Dispose();
                    }
                    catch
                    {
                        // Unable to close the write handle.
                    }

                    // Note: No harm, if it already was closed.
                    sendConnection = null;
                }

                clientPipeConnected = false;
            }
                
            correlateServerAndClientState();        

        }


        /// <summary>
        /// Correlate both part (client/server) when informing the observer about connection state
        /// </summary>
        private void correlateServerAndClientState()
        {
            LogDispatcher.Instance.verbose("waiting for lock");

            lock (connectionObserverLock)
            {
                LogDispatcher.Instance.verbose("lock acquired");

                LogDispatcher.Instance.verbose("serverPipeConnected: {0}", serverPipeConnected);
                LogDispatcher.Instance.verbose("clientPipeConnected: {0}", clientPipeConnected);
                LogDispatcher.Instance.verbose("current correlatedPipeConnectionState {0}", correlatedPipeConnectionState);

                // Both halves must be up; for example, a send connection without the host
                // connecting back still reports DISCONNECTED.
                bool newCorrelatedPipeConnectionState = serverPipeConnected && clientPipeConnected;

                LogDispatcher.Instance.verbose("new correlatedPipeConnectionState {0}", newCorrelatedPipeConnectionState);

                if (correlatedPipeConnectionState == newCorrelatedPipeConnectionState)
                {
                    LogDispatcher.Instance.verbose("pipe state detected to be the same as before");
                }

                // Listeners are notified even when nothing changed, so they must tolerate repeated
                // identical states.
                correlatedPipeConnectionState = newCorrelatedPipeConnectionState;

                if (connectionStateLister != null)
                {
                    if (correlatedPipeConnectionState == true)
                    {
                        connectionStateLister.onConnectionStateChanged(ConnectionState.CONNECTED);
                    }
                    else
                    {
                        connectionStateLister.onConnectionStateChanged(ConnectionState.DISCONNECTED);
                    }
                }
                else
                {
                    LogDispatcher.Instance.prolix("No connection state listener to inform about state change.");
                }
            }
 
        }
    }
}

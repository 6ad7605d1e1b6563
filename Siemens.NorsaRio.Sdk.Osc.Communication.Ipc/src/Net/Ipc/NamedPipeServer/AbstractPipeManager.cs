using System;
using System.Collections;
using System.Threading;
using Siemens.Net.Ipc.NamedPipes;
using PridaLor.Logger;

namespace Siemens.Net.Ipc.NamedPipeServer
{
    /// <summary>
    /// This class is an abstract pipe manager for the WNPS.
    /// This manager is responsible for create server pipes waiting connections and
    /// in the end respond to that connections.
    /// The Main Thread check if the number of idle pipes is adequated or not.
    /// Otherwise it will create or close some pipes.
    /// This class is a abstract class.
    /// </summary>
    public abstract class AbstractPipeManager : IChannelManagerBase, IServerConnectionObserver
    {

        /// <summary>
        /// Maximum time a pipe is stuffed.
        /// </summary>
        protected const int PIPE_MAX_STUFFED_TIME = 5000;

        /// <summary>
        /// The server connection observer.
        /// </summary>
        protected IServerConnectionObserver serverConnectionObserver;

        /// <summary>
        /// The hash table containing the idle pipe threads
        /// </summary>
        protected Hashtable Pipes;

        /// <summary>
        /// Number of active pipes
        /// </summary>
        protected int numChannels;

        /// <summary>
        /// Manager Thread
        /// </summary>
        protected Thread MainThread;

        /// <summary>
        /// ManualResetEvent object to wake up main thread.
        /// </summary>
        protected ManualResetEvent Mre;

        /// <summary>
        /// PipeName for all pipes
        /// </summary>
        protected string PipeName = "MyPipe";

        /// <summary>
        /// Use this class to sync to pipes collection.
        /// </summary>
        protected Object SyncRoot = new Object();

        /// <summary>
        /// Maximum number of pipes idle available
        /// </summary>
        protected uint NumberPipes = 25;

        /// <summary>
        /// Control the loop that wait socket connections
        /// </summary>
        protected bool listen = true;

        /// <summary>
        /// Start separeted Main Thread which is responsible to detect new connections.
        /// </summary>
        internal abstract void Start();

        /// <summary>
        /// Stop main thread that detect connections.
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// Registry key for TS/RDSH
        /// </summary>
        private const string TS_KEY = @"SOFTWARE\Siemens\Fusion\IPC";

        /// <summary>
        /// Registry value for TS/RDSH
        /// </summary>
        private const string TS_VALUE = "isTerminalServer";

        /// <summary>
        /// Registry entry to enable SinglePipeMode for TS/RDSH users and work in user context.
        /// </summary>
        private const string PIPE_MODE = "SinglePipeMode";

        /// <summary>
        /// Registry entry to enable fallback to old pipe mode.
        /// </summary>
        private const string FALLBACK_MODE = "FallBackPipeMode";
               

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pipeName">Name of pipe</param>
        public AbstractPipeManager(string pipeName)
            : this(pipeName, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pipeName">Name of pipe.</param>
        /// <param name="conObserver">The connection observer.</param>
        protected AbstractPipeManager(string pipeName, IServerConnectionObserver conObserver)
        {
            // The one-argument constructor leaves this null, and the base OnClientConnected and
            // OnClientDisconnected forward to it without a check, so those calls need a non-null
            // observer.
            this.serverConnectionObserver = conObserver;
            // Only the exact string "1" under HKLM TS_KEY turns single pipe mode on; a missing key
            // or value, a read error or any other text selects multi pipe mode.
            if (this.UseSinglePipeMode())
            {
                LogDispatcher.Instance.prolix("Use single pipe mode");
                // In single pipe mode the user suffix is added only when isTerminalServer is also
                // "1"; otherwise every session on the machine shares the bare name.
                if (this.isTerminalServerEnvironment())
                {
                    string uniqueUserID = Environment.UserName;
                    this.PipeName = pipeName + @"\" + uniqueUserID ;
                    LogDispatcher.Instance.prolix("TerminalServerEnvironment detected - Pipe name will be: " + PipeName);
                }
                else
                {
                    LogDispatcher.Instance.prolix("Normal mode Environment detected - Pipe name will be: " + pipeName);
                    this.PipeName = pipeName;
                }
            }
            else
            { 
                LogDispatcher.Instance.prolix("Use multi pipe mode");
                string uniqueUserID = Environment.UserName;
                // Multi pipe mode adds the user suffix whenever a user name is available, whatever
                // the terminal-server flag says.
                if (uniqueUserID != null)
                {
                    this.PipeName = pipeName + @"\" + uniqueUserID ;
                    LogDispatcher.Instance.prolix("Using pipe name based in the user name: " + PipeName);
                }
                else
                {
                    LogDispatcher.Instance.prolix("Normal pipe name used: " + pipeName);
                    this.PipeName = pipeName ;
                }
            }
        }

        /// <summary>
        /// Checks if the application is running in a terminal server (or rdsh) environment.
        /// </summary>
        /// <returns>true if in the application is running in a terminal server environment.</returns>
        private bool isTerminalServerEnvironment()
        {
            bool isTS = false;

            // The default "0" makes a missing or unreadable value mean "not a terminal server".
            if (this.readRegistry(TS_KEY, TS_VALUE, "0").Equals("1"))
            {
                LogDispatcher.Instance.heroic("TerminalServerEnvironment detected");
                isTS = true;
            }

            return isTS;
        }

        /// <summary>
        /// Start the main thread of the manager.
        /// </summary>
        public void Initialize()
        {
            // Initialize hash table
            Pipes = Hashtable.Synchronized(new Hashtable());
            // Initilize ManualResetEvent
            Mre = new ManualResetEvent(false);
            // create main thread
            MainThread = new Thread(new ThreadStart(Start));
            MainThread.SetApartmentState(ApartmentState.MTA);
            MainThread.IsBackground = true;
            MainThread.Name = @"Main Pipe Thread";
            // Pipes and Mre are created before the thread starts because Start runs on it and
            // RemoveServerChannel and WakeUp use both.
            MainThread.Start();
            Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.InterProcessCommunicationFactory.AddToPipeThreadPool(MainThread);
        }

        /// <summary>
        /// Releases active threads by setting mre
        /// </summary>
        public void WakeUp()
        {
            // Before Initialize, Mre is null and this does nothing. A ManualResetEvent stays
            // signaled until it is Reset, so several Set calls before that give a single wake-up.
            if (Mre != null)
            {
                Mre.Set();
            }
        }

        /// <summary>
        /// stopServerPipe
        /// </summary>
        /// <param name="pipeToStop"></param>
        protected void StopServerPipe(string pipeToStop)
        {
            // Connecting as a client and closing at once releases a server pipe that is blocked
            // waiting for a connection. Failures are only logged and never reach the caller.
            try
            {
                ClientPipeConnection connection = new ClientPipeConnection(pipeToStop, (IConnectionStateListener)null);
                connection.TryConnect();
                connection.Close();
            }
            catch (Exception e)
            {
                PridaLor.Logger.LogDispatcher.Instance.error("Caught an unexpected exception while stopping server pipe, details: {0}", new object[] { e });
            }
        }

        /// <summary>
        /// stopServerPipe which has own pipe name as serverpipename
        /// </summary>
        protected void StopServerPipe()
        {
            // Uses the name built by the constructor, including any user suffix.
            StopServerPipe(PipeName);
        }

        /// <summary>
        /// Called once per closed channel: it lowers the channel count, drops the entry from Pipes
        /// and wakes the main thread so it can check the idle pipe count again.
        /// </summary>
        public void RemoveServerChannel(Object param)
        {
            // param must be a boxed int, or the cast throws InvalidCastException. Pipes only
            // matches a key of the same boxed type; removing a missing key does nothing.
            int nativePipeHandle = (int)param;

            // Update the number of active pipe channels
            Interlocked.Decrement(ref this.numChannels);
            // The count drops even if the handle was not in Pipes, so a second call for the same
            // channel lowers it twice. The logged value is read after the decrement and may
            // already include other threads' changes.
            LogDispatcher.Instance.prolix("Decrement number of channels: " + numChannels);

            // Remove pipe from hashtable
            Pipes.Remove(nativePipeHandle);
            // Wake up main thread if it has being sleeping
            WakeUp();
        }

         /// <summary>
        /// This method informs that a client connected. This method can be overrided to implements some specific
        /// actions.
        /// </summary>
        public virtual void OnClientConnected(IChannelWriter channel)
        {
            serverConnectionObserver.OnClientConnected(channel);
        }

        /// <summary>
        /// This method informs that a client disconnected. This method can be overrided to implements some specific
        /// actions.
        /// </summary>
        public virtual void OnClientDisconnected(IChannelWriter channel)
        {
            serverConnectionObserver.OnClientDisconnected(channel);
        }

        /// <summary>
        /// Reads a string value from the registry.
        /// </summary>
        /// <param name="subKey">the registry key.</param>
        /// <param name="keyName">the value key (or key name).</param>
        /// <param name="defaultValue">the default value.</param>
        /// <returns>the current value of the key, or if the key does not exist the given default value.</returns>
        private string readRegistry(string subKey, string keyName, string defaultValue)
        {
            string returnValue = defaultValue;

            try
            {
                // Registry.LocalMachine opens the view that matches the process bitness, so a
                // 32-bit process on 64-bit Windows reads the WOW6432Node copy.
                Microsoft.Win32.RegistryKey selectedKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey);

                if (selectedKey != null)
                {
                    LogDispatcher.Instance.heroic("checking entry: " + keyName);

                    Object key = selectedKey.GetValue(keyName);

                    if (key != null)
                    {
                        // Convert.ToString turns a DWORD 1 into "1", so the flags work whether
                        // they are stored as a DWORD or as a string.
                        returnValue = Convert.ToString(key);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and the default is returned, so this method never throws.
                LogDispatcher.Instance.error("Unable to read Registrykey={0}:{1} ### Exception={2}", subKey, keyName, e);
            }
            return returnValue;
        }

        /// <summary>
        /// Checks if the single-pipe-mode is anabled.
        /// </summary>
        /// <returns>true if the single-pipe-modes is anabled.</returns>
        private bool UseSinglePipeMode()
        {
            bool useSinglePipeMode = false;

            if (this.readRegistry(TS_KEY, PIPE_MODE, "0").Equals("1"))
            {
                LogDispatcher.Instance.heroic("Use single pipe mode detected");
                useSinglePipeMode = true;
            }

            return useSinglePipeMode;
        }

        /// <summary>
        /// Checks if the reconnect pipe mode is used.
        /// </summary>
        /// <returns>true if the reconnect is enabled/default on.</returns>
        public bool ReconnectPipeMode()
        {
            bool useReconnetPipe = false;

            // The default here is "1": the fallback stays on unless the value exists and holds
            // something else, such as "0". The registry is read again on every call.
            if (this.readRegistry(TS_KEY, FALLBACK_MODE, "1").Equals("1"))
            {
                LogDispatcher.Instance.heroic("Pipe fall back mechanism mode detected");
                useReconnetPipe = true;
            }
            else
            {
                LogDispatcher.Instance.heroic("No pipe fall back mechanism will be used");
            }

            return useReconnetPipe;
        }      
    }
}

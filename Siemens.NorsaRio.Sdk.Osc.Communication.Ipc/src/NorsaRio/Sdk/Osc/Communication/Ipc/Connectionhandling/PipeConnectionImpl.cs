/*
 * Implements Connection over two named pipes held by a PipeManagerBiDirectionClient: requests go
 * out on a fixed send pipe, and incoming messages return on a receive pipe whose name carries a
 * per-connect client id. It passes itself to the pipe manager and implements IMessageListener and
 * IConnectionStateListener. Strings delivered to handleMessage are deserialized to IpcMsg and
 * fanned out to MessageListener subscribers, while state reports update connectionState and reach
 * ConnectionStateListener subscribers. Writes go out only in the CONNECTED state. Before each
 * write and each received message it tries to let the ODC_PROCESS_NAME process take the foreground
 * window.
 */
using PridaLor.Logger;
using Siemens.Net.Ipc;
using Siemens.Net.Ipc.NamedPipeServer;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Util;
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling
{

    // not more implementing this interface as IChannelManagerBase members are internal + not needed at a client implementation
    public class PipeConnectionImpl : Connection, IMessageListener, IConnectionStateListener
    {
        // {{ member variables -------------------------
        private static readonly String PIPE_NAME_SEND = "ODCRequestChannel";
        /// <summary>
        /// Prefix of the receive pipe name; connectViaPipeManager appends an underscore and the
        /// client id, so id 12345 gives ODCReplyEventChannel_12345.
        /// </summary>
        private static readonly String PIPE_NAME_RECEIVE_BASE = "ODCReplyEventChannel";
        /// <summary>
        /// Name matched case-insensitively by getProcessId when granting foreground rights;
        /// Process.ProcessName carries no .exe suffix, so none is given here.
        /// </summary>
        private static readonly String ODC_PROCESS_NAME = @"Elmerio.PridaLor";
        /// <summary>
        /// Code passed to LockSetForegroundWindow to unlock foreground-window changes.
        /// </summary>
        private static readonly UInt32 LSFW_UNLOCK = 2;
        /// <summary>
        /// Rebuilt from the fresh clientId on each connectViaPipeManager call, so a reconnect
        /// listens on a new pipe name.
        /// </summary>
        private String pipeNameReceive;
        /// <summary>
        /// Starts DISCONNECTED; becomes CONNECTED only through onConnectionStateChanged, while
        /// disconnect resets it directly.
        /// </summary>
        private ConnectionState connectionState = ConnectionState.DISCONNECTED;
        /// <summary>
        /// This list and connectionStateListeners each also serve as the lock for their own add and
        /// remove methods.
        /// </summary>
        private ArrayList messageListeners = new ArrayList();
        private ArrayList connectionStateListeners = new ArrayList();
        /// <summary>
        /// Null before setup, after a failed setup and after disconnect; connect rebuilds it only
        /// while it is null.
        /// </summary>
        private PipeManagerBiDirectionClient pipeManager = null;
        /// <summary>
        /// Serializes the foreground grant, log entry and pipe write of concurrent write calls.
        /// </summary>
        private object writeLock = new object();
        private object connectLock = new object();
        private object disconnectLock = new object();

        /// <summary>
        /// Tick count of DateTime.Now at the last connect, as a decimal string; it names the
        /// receive pipe and tags write log entries.
        /// </summary>
        private String clientId;

        // }} member variables -------------------------

        // https://msdn.microsoft.com/en-us/library/windows/desktop/ms633539(v=vs.85).aspx
        [DllImportAttribute("user32.dll", EntryPoint = "LockSetForegroundWindow", SetLastError = true)]
        public static extern bool LockSetForegroundWindow(uint uLockCode);

        // https://msdn.microsoft.com/de-de/library/windows/desktop/ms633532(v=vs.85).aspx
        [DllImportAttribute("user32.dll", EntryPoint = "AllowSetForegroundWindow", SetLastError = true)]
        static extern bool AllowSetForegroundWindow(int dwProcessId);

        /// <summary>
        /// Connects at construction, so creating the object throws SDKRuntimeException when pipe
        /// setup fails.
        /// </summary>
        public PipeConnectionImpl()
        {
            connectViaPipeManager();
        }
        public void connect()
        {
            lock (connectLock)
            {
                // Rebuilds only after disconnect or a failed setup; with a live pipe manager,
                // repeated connect calls do nothing.
                if (pipeManager == null)
                {
                    connectViaPipeManager();
                }
            }
        }
        private void connectViaPipeManager()
        {
            try
            {
                // A fresh tick count per attempt gives each reconnect its own receive pipe name.
                clientId = DateTime.Now.Ticks.ToString();
                pipeNameReceive = PIPE_NAME_RECEIVE_BASE + "_" + clientId;

                // This object fills both callback parameters; it implements both listener
                // interfaces.
                pipeManager = new PipeManagerBiDirectionClient(PIPE_NAME_SEND, pipeNameReceive, this, this);
                pipeManager.Initialize();
            }
            catch (Exception e)
            {
                // Clearing the field lets a later connect retry; the caught exception is kept as
                // the inner exception.
                pipeManager = null;
                throw new SDKRuntimeException("Error creating pipe connections!\n(" + e.Message + ")", e);
            }
        }

        public void disconnect()
        {
            lock (disconnectLock)
            {
                try
                {
                    LogDispatcher.Instance.prolix("Disconnecting pipe: " + pipeNameReceive);
                    LogDispatcher.Instance.prolix("Disconnecting pipe: " + PIPE_NAME_SEND);

                    // Set directly rather than through onConnectionStateChanged, so this step
                    // notifies no listener; it also makes write refuse from here on.
                    connectionState = ConnectionState.DISCONNECTED;
                    if (pipeManager != null)
                    {
                        pipeManager.Stop();
                    }
                }
                catch (Exception e)
                {
                    // Stop failures are only logged, so disconnect does not throw for them.
                    LogDispatcher.Instance.error("Error during stopping pipe manager. {0}", e);
                }
                // Cleared outside the try so a failed Stop still leaves the object ready for
                // connect to rebuild.
                pipeManager = null;
            }
        }

        public void write(String message)
        {

            try
            {
                // Messages are not queued: when this check fails the message is only logged and
                // dropped, and the caller gets no exception.
                if (pipeManager != null && connectionState == ConnectionState.CONNECTED)
                {                    
                    lock (writeLock)
                    {
                        // A failed foreground grant is logged inside allowSetForgroundWindow and
                        // does not stop the write.
                        allowSetForgroundWindow();
                        LogDispatcher.Instance.heroic("Client " + clientId + " is writing to pipe " + PIPE_NAME_SEND + ":\n" + message);
                        pipeManager.Write(message);
                    }
                }
                else
                {
                    // If the state is not DISCONNECTED it must be CONNECTED, so the failed check
                    // was the null pipe manager.
                    if (connectionState == ConnectionState.DISCONNECTED){
                        LogDispatcher.Instance.prolix("Could not send message due to ConnectionState DISCONNECTED");
                    }
                    else
                    {
                        LogDispatcher.Instance.prolix("Could not send message due to pipeManager == null");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the write path, including the pipe manager, is wrapped in
                // SDKRuntimeException naming the send pipe.
                throw new SDKRuntimeException("Error writing to " + PIPE_NAME_SEND + "!\n(" + e.Message + ")", e);
            }

        }

        /// <summary>
        /// Always throws: incoming data is delivered through handleMessage and the MessageListener
        /// subscribers instead.
        /// </summary>
        public String read()
        {
            // not used here --> implementation of IMessageListener used
            throw new SDKRuntimeException("Error: Read can only be performed via IMessageListener!");
        }

        public ConnectionState getConnectionState()
        {
            // Returns the value last set by onConnectionStateChanged or disconnect.
            return connectionState;
        }
        public void addMessageListener(MessageListener listener)
        {
            lock (messageListeners)
            {
                // Null and duplicate listeners are ignored; ArrayList.Contains compares with
                // Equals.
                if (listener != null && !messageListeners.Contains(listener))
                {
                    messageListeners.Add(listener);
                }
            }
        }
        public void removeMessageListener(MessageListener listener)
        {
            lock (messageListeners)
            {
                // Removing a listener that is not in the list does nothing.
                messageListeners.Remove(listener);
            }
        }
        public void addConnectionStateListener(ConnectionStateListener listener)
        {
            lock (connectionStateListeners)
            {
                if (listener != null && !connectionStateListeners.Contains(listener))
                {
                    connectionStateListeners.Add(listener);
                }
            }

        }
        public void removeConnectionStateListener(ConnectionStateListener listener)
        {
            lock (connectionStateListeners)
            {
                connectionStateListeners.Remove(listener);
            }
        }
        private IpcMsg deserialize(String xmlIpcMsg)
        {
            // The cast throws InvalidCastException if the converter returns an object of another
            // type; handleMessage catches and logs it.
            return (IpcMsg)ObjXmlConverter.xml2Obj(xmlIpcMsg, typeof(IpcMsg));
        }

        private void onMessageReceived(IpcMsg ipcMsg)
        {
            // notify watchers
            for (int i = 0; i < messageListeners.Count; ++i)
            {
                // Each listener's exception is logged and the loop moves on, so one failing
                // subscriber does not keep the rest from the message.
                MessageListener messageListener = (MessageListener)messageListeners[i];
                if (messageListener != null)
                {
                    try
                    {
                        messageListener.onMessageReceived(ipcMsg);
                    }
                    catch (Exception e)
                    {
                        LogDispatcher.Instance.error(e.Message);
                    }
                }
            }
        }

        private void onConnectionStateChanged(ConnectionState connectionState)
        {
            LogDispatcher.Instance.prolix("onConnectionStateChanged: " + connectionState.ToString());
            
            // Stores the state before notifying, so a listener that calls getConnectionState sees
            // the new value.
            this.connectionState = connectionState;

            // notify watchers
            for (int i = 0; i < connectionStateListeners.Count; ++i)
            {
                ConnectionStateListener connectionStateListener = (ConnectionStateListener)connectionStateListeners[i];
                if (connectionStateListener != null)
                {
                    try
                    {
                    connectionStateListener.onConnectionStateChanged(connectionState);
                    }
                    catch (System.Threading.ThreadAbortException te)
                    {
                        // Thread aborts are logged at the heroic level rather than as errors.
                        LogDispatcher.Instance.heroic(te.Message);
                    }
                    catch (Exception e)
                    {
                        LogDispatcher.Instance.error(e.Message);
                    }
                }
            }
        }

        /*
         *  Begin of interface implementations
         */

        #region implementation of IMessageListener
        public void handleMessage(String msg)
        {
            // Every exception, deserialization failures included, is logged here, so none
            // propagates back to the caller of handleMessage.
            try
            {
                    allowSetForgroundWindow();
                    // Null or empty strings are logged as invalid; a null deserialization result
                    // is dropped without a log entry.
                    if (!String.IsNullOrEmpty(msg))
                    {
                        IpcMsg ipcMsg = deserialize(msg);
                        if (ipcMsg != null)
                        {
                            onMessageReceived(ipcMsg);
                        }
                    }
                    else
                    {
                        LogDispatcher.Instance.error("Received an invalid (null or empty) message.");
                    }
   
            }
            catch (Exception e)
            {
                LogDispatcher.Instance.error("Caught an unexpected exception, details: {0}", e);
            }
           
        }
        #endregion
        #region implementation of IConnectionStateListener
        /// <summary>
        /// Translates the Net.Ipc enum to the same-named value of this namespace's enum; any other
        /// value is ignored.
        /// </summary>
        public void onConnectionStateChanged(Net.Ipc.ConnectionState state)
        {
            switch (state)
            {
                case Siemens.Net.Ipc.ConnectionState.DISCONNECTED:
                    onConnectionStateChanged(Connectionhandling.ConnectionState.DISCONNECTED);
                    break;
                case Siemens.Net.Ipc.ConnectionState.CONNECTED:
                    onConnectionStateChanged(Connectionhandling.ConnectionState.CONNECTED);
                    break;
                default:
                    break;
            }
        }
        #endregion
        /*
		 * End of interface implementations
		 */

        private void allowSetForgroundWindow()
        {
            //http://referencesource.microsoft.com/#System/compmod/microsoft/win32/UnsafeNativeMethods.cs,69ed098229034715
            //http://referencesource.microsoft.com/#System/compmod/microsoft/win32/UnsafeNativeMethods.cs,dd6bd63c9249499f
            // user32 exists only on Windows: elsewhere the call throws DllNotFoundException, caught below.
            try
            {
                // First unlocks foreground-window changes, then lets the process found by
                // getProcessId bring a window to the foreground.
                if (!LockSetForegroundWindow(LSFW_UNLOCK))
                {
                    var errorCode = Marshal.GetLastWin32Error();
                }

                //http://referencesource.microsoft.com/#System/compmod/microsoft/win32/UnsafeNativeMethods.cs,c13f6f20892d0a7a
                //http://referencesource.microsoft.com/#System/compmod/microsoft/win32/UnsafeNativeMethods.cs,36ff787e52280914
                if (!AllowSetForegroundWindow(getProcessId(ODC_PROCESS_NAME)))
                {
                    var errorCode = Marshal.GetLastWin32Error();
                }
            }
            catch (Exception e)
            {
                // Also catches getProcessId's not-found exception; every failure is only logged at
                // prolix level, so the caller always continues.
                LogDispatcher.Instance.prolix(e.Message);
            }
        }

        private int getProcessId(string processName)
        {
            // Scans all running processes and keeps the first case-insensitive name match; -1
            // marks none found and leads to an exception instead of a return value.
            int result = -1;
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
            foreach (System.Diagnostics.Process process in processes)
            {
                if (process.ProcessName.Equals(processName, StringComparison.OrdinalIgnoreCase))
                {
                    result = process.Id;
                    break;
                }
            }
            if (result == -1)
            {
                throw new Exception("Process " + processName + " not found!");
            }
            else
            {
                return result;
            }
        }
    }
}

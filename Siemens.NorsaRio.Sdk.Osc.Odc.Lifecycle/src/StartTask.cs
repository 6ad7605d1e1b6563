using System;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.ProcessLauncher;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// The starter task.
    /// </summary>
    public class StartTask : AsyncCallbackTask
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartTask"/> class.
        /// </summary>
        /// <param name="ipcEndpoint"> IPC endpoint ID.</param>
        /// <param name="listener"> The asynchronous callback.</param>
        /// <param name="reqParams"> The request parameters.</param>
        public StartTask(
            string                      ipcEndpoint,
            LifecycleCallbackListener   listener,
            Communication.Request.RequestParams reqParams
        ) : base(listener, reqParams)
        {
            this.ipcEndpoint = ipcEndpoint;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartTask"/> class.
        /// </summary>
        /// <param name="startIpcEndpoint"> Flag whether to start the IPC endpoint</param>
        /// <param name="listener"> The asynchronous callback.</param>
        /// <param name="reqParams"> The request parameters.</param>
        public StartTask(
            bool startIpcEndpoint,
            LifecycleCallbackListener listener,
            Communication.Request.RequestParams reqParams
        ) : base(listener, reqParams)
        {
            this.startIpcEndpoint = startIpcEndpoint;
        }

        /// <summary>
        /// Starts the ODC process and handle the connection to the ODC process.
        /// </summary>
        public override void methodToExecute()
        {
            // The result starts as success and is replaced only by a failure from one of the two
            // steps below.
            base.methodToExecute();
            var result = new ExecutionResult();
            var listener = (LifecycleCallbackListener)getListener();
            try
            {
                // A non-null endpoint ID takes precedence over the startIpcEndpoint flag. If
                // neither is set, no process is launched and only the connection is attempted.
                if ( this.ipcEndpoint != null )
                {
                    ProcessLauncher.ProcessLauncher.Launch(ipcEndpoint);
                }
                else if ( this.startIpcEndpoint )
                {
                    ProcessLauncher.ProcessLauncher.Launch();
                }
            }
            catch ( Exception exception )
            {
                // A launch failure does not skip the connect attempt that follows.
                result = new ExecutionResult(new SDKException(exception.Message, exception));
            }

            // A connect failure overwrites any earlier launch failure, so the listener sees only
            // the last error.
            try
            {
                var connectionHandler = ConnectionHandlerFactory.getInstance();
                if ( connectionHandler != null )
                {
                    var connection = connectionHandler.getConnection();
                    if ( connection != null )
                    {
                        // Connecting happens even when no process was launched, and a missing
                        // handler or connection is skipped silently with a success result.
                        connection.connect();
                    }
                }
            }
            catch ( Exception exception )
            {
                result = new ExecutionResult(new SDKException(exception.Message, exception));
            }

            if ( listener != null )
            {
                // onStart is called exactly once, whether the outcome is success or failure,
                // unless there is no listener.
                listener.onStart(result, getContext());
            }
        }

        /// the IPC endpoint ID
        private string ipcEndpoint = null;

        /// the flag whether IPC endpoint should be created
        private bool startIpcEndpoint = false;
    }
}

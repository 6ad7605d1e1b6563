using System;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using OSCLogger = PridaLor.Logger.LogDispatcher;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// The stop task.
    /// </summary>
    public class StopTask : AsyncCallbackTask
    {
        /// <summary>
        /// OSC logger.
        /// </summary>
        private static OSCLogger log = OSCLogger.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="StopTask"/> class.
        /// </summary>
        /// <param name="stopIpcEndpoint"> The stop IPC endpoint.</param>
        /// <param name="listener"> The asynchronous callback.</param>
        /// <param name="reqParams"> The request parameters.</param>
        public StopTask(
            bool                        stopIpcEndpoint,
            LifecycleCallbackListener   listener,
            Communication.Request.RequestParams reqParams
        ) : base(listener, reqParams)
        {
            this.stopIpcEndpoint = stopIpcEndpoint;
        }

        /// <summary>
        /// Disconnects from the ODC process and notify the ODC process to stop.
        /// </summary>
        public override void methodToExecute()
        {
            base.methodToExecute();
            var listener = (LifecycleCallbackListener)getListener();
            // When stopIpcEndpoint is false, the client is left running and only the local
            // connection is closed.
            if ( stopIpcEndpoint )
            { //Only Send this Request when the field is set, otherwise, the Request would be blocked until ODC is stopped
                try
                {
                    var ipcEndpoint = InterProcessCommunicationFactory.getInstance();
                    // This call blocks until the client replies. Any failure, including one from
                    // awaitReply, is only logged at debug level, and disconnecting still proceeds.
                    ipcEndpoint.sendRequest(new StopOdcRequest(), null, new Communication.Request.RequestParams(getContext())).awaitReply();
                }
                catch ( Exception exception )
                {
                    log.debug("Received exception when trying to send StopRequest to ODC: {0}", exception);
                }
            }

            ExecutionResult result;
            try
            {
                // The stop result reflects only the disconnect step, so a failed stop request
                // still produces success.
                var connectionHandler = ConnectionHandlerFactory.getInstance();
                if ( connectionHandler != null )
                {
                    var connection = connectionHandler.getConnection();
                    if ( connection != null )
                    {
                        // A missing handler or connection counts as success.
                        connection.disconnect();
                    }
                }

                result = new ExecutionResult();
            }
            catch ( Exception exception )
            {
                result = new ExecutionResult(new SDKException(exception.Message, exception));
            }

            if ( listener != null )
            {
                // onStop is called once on every path when a listener is present.
                listener.onStop(result, getContext());
            }
        }

        /// the flag whether to stop IPC endpoint
        private bool stopIpcEndpoint = false;
    }
}

/*
 * An asynchronous callback task that launches a process for a given IPC endpoint through
 * ProcessLauncher and reports the outcome to the lifecycle listener via onStartIPCEndpoint.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.ProcessLauncher;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    public class StartIPCEndpointTask : AsyncCallbackTask
    {
        private string ipcEndpoint;

        public StartIPCEndpointTask(string ipcEndpoint, LifecycleCallbackListener listener, RequestParams reqParams) :
            base(listener, reqParams)
        {
            this.ipcEndpoint = ipcEndpoint;
        }


        public override void methodToExecute()
        {
            base.methodToExecute();
            ExecutionResult result = new ExecutionResult();
            LifecycleCallbackListener listener = (LifecycleCallbackListener) getListener();
            try
            {
                // A null endpoint skips the launch, but the listener is still called with the
                // default-constructed result.
                if (ipcEndpoint != null)
                {
                    ProcessLauncher.ProcessLauncher.Launch(ipcEndpoint);
                }
            }
            catch (Exception e)
            {
                // A launch failure is wrapped in an SDKException carrying the original message and
                // exception, instead of propagating out of the task.
                result = new ExecutionResult(new SDKException(e.Message, e));
            }

            // Without a listener the outcome, including any wrapped failure, is not reported
            // anywhere.
            if (listener != null)
            {
                listener.onStartIPCEndpoint(result, getContext());
            }
        }
    }
}

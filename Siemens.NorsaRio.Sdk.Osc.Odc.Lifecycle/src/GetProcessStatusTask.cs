using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// GetProcessStatusTask implementation. This task will handle the getProcessStatus callback message.
    /// </summary>
    public class GetProcessStatusTask : AsyncCallbackTask
    {
        /// <summary>
        /// Constructor for the task.
        /// </summary>
        /// <param name="listener">Callback listener.</param>
        /// <param name="reqParams">Request params. In this case, it's just {@link ContextData}.</param>
        public GetProcessStatusTask(LifecycleCallbackListener listener, RequestParams reqParams) : base(listener, reqParams)
        {

        }

        /// <summary>
        /// Notify the listener about Process status.
        /// </summary>
        public override void methodToExecute()
        {
            base.methodToExecute();
            // The constructor only accepts a LifecycleCallbackListener, so this cast relies on
            // getListener returning the listener passed in.
            LifecycleCallbackListener listener = (LifecycleCallbackListener)getListener();

            // Without a listener, no status is read and no reply is sent.
            if (null != listener)
            {
                ProcessStatus processStatus = OdcProcessStatus.getStatus();
                // The listener gets a new ExecutionResult together with the status and the request
                // context.
                listener.onGetProcessStatus(new ExecutionResult(), processStatus, getContext());
            }
        }
    }
}

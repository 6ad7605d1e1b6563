using Siemens.NorsaRio.Sdk.Osc.Common.CallbackTask;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    /// <summary>
    /// GetConnectionStatusTask implementation. This task will handle the getConnectionStatus callback message.
    /// </summary>
    public class GetConnectionStatusTask: AsyncCallbackTask
    {
        /// <summary>
        /// Constructor for the task.
        /// </summary>
        /// <param name="listener">Callback listener.</param>
        /// <param name="reqParams">Request params. In this case, it's just {@link ContextData}.</param>
        public GetConnectionStatusTask(LifecycleCallbackListener listener, RequestParams reqParams) : base(listener, reqParams)
        {

        }

        /// <summary>
        /// Notify the listener about connection status.
        /// </summary>
        public override void methodToExecute()
        {
            base.methodToExecute();
            LifecycleCallbackListener listener = (LifecycleCallbackListener)getListener();

            // Without a listener, neither the connection nor the mapper is touched and no reply is
            // sent.
            if (null != listener)
            {
                // The connection is looked up through the factory on every run instead of being
                // kept by the task.
                ConnectionState connectionState = ConnectionHandlerFactory.getInstance().getConnection().getConnectionState();
                // Callers only see the public ConnectionStatus; the IPC ConnectionState never
                // leaves this method.
                ConnectionStatus mappedStatus = ConnectionStatusMapper.getInstance().mapIPCToAPIStatus(connectionState);
                listener.onGetConnectionStatus(new ExecutionResult(), mappedStatus, getContext());
            }
        }
    }
}

    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
    using Siemens.OptiClient.RemoteControlObjects;
    using OSCLogger = PridaLor.Logger.LogDispatcher;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.CallbackHandler
{
    /// <summary>
    /// The callback handler for method <see cref="LifecycleCallbackListener.onStopIPCEndpoint"/>
    /// </summary>
    public sealed class StopIPCEndpoint : AbstractCallbackHandler
    {
        /// <summary>
        /// OSC logger.
        /// </summary>
        private static OSCLogger log = OSCLogger.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="StopIPCEndpoint"/> class.
        /// </summary>
        /// <param name="listener"> The listener</param>
        public StopIPCEndpoint(LifecycleCallbackListener listener)
            : base(listener)
        {
        }

        /// <inheritdoc/>
        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            var listener = (LifecycleCallbackListener)this.listener;
            // Only a StopOdcReply triggers onStopIPCEndpoint. Any other reply is logged, and the
            // listener is still released.
            if ( reply is StopOdcReply )
            {
                listener.onStopIPCEndpoint(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply);
            }

            // Clearing the reference means this handler is good for one reply only.
            this.listener = null; // free ref to listener
        }
    }
}

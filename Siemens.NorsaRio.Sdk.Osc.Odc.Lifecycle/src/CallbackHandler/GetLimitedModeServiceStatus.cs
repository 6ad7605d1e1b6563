/*
 * Turns the reply to a limited-mode status request into a LimitedModeStatus and passes it, with
 * the execution result and caller context, to the lifecycle listener. Any other reply type is only
 * logged as a warning. After either branch the listener reference is cleared, so each instance
 * handles one reply.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.OptiClient.RemoteControlObjects;
using OSCLogger = PridaLor.Logger.LogDispatcher;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.CallbackHandler
{
    /// <summary>
    /// The callback handler for method <see cref="LifecycleCallbackListener.onGetLimitedModeServiceStatus"/>
    /// </summary>
    public sealed class GetLimitedModeServiceStatus : AbstractCallbackHandler
    {
        /// <summary>
        /// OSC logger.
        /// </summary>
        private static OSCLogger log = OSCLogger.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetLimitedModeServiceStatus"/> class.
        /// </summary>
        /// <param name="listener"> The listener</param>
        public GetLimitedModeServiceStatus(LifecycleCallbackListener listener)
            : base(listener)
        {
        }

        /// <inheritdoc/>
        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            var listener = (LifecycleCallbackListener)this.listener;
            var getLimitedModeServiceStatusReply = reply as GetLimitedModeServiceStatusReply;
            // Example: a reply with connected true gives CONNECTED, and false gives DISCONNECTED.
            // For any other reply the value is DISCONNECTED but is never used.
            var limitedModeStatus = getLimitedModeServiceStatusReply != null && getLimitedModeServiceStatusReply.connected ? LimitedModeStatus.CONNECTED : LimitedModeStatus.DISCONNECTED;
            if ( getLimitedModeServiceStatusReply != null )
            {
                listener.onGetLimitedModeServiceStatus(result, limitedModeStatus, context);
            }
            else
            {
                // A null or foreign reply leaves the listener uncalled, so the caller gets no
                // onGetLimitedModeServiceStatus callback.
                log.warning("Received unknown Reply: " + reply);
            }

            // Any later onResult call finds no listener.
            this.listener = null; // free ref to listener
        }
    }
}

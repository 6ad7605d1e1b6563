/// <summary>
/// Callback handler for <seealso cref="ShowIMWindow"/>
/// </summary>

using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.InstantMessaging.CallbackHandler
{
    /// <summary>
    /// Callback handler for <seealso cref="ShowIMWindow"/>
    /// </summary>
    public sealed class ShowIMWindow : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public ShowIMWindow(InstantMessagingCallbackListener listener) : base(listener)
        {
        }

        /// <summary>
        /// Dispatches one reply. Only a ShowIMWindowReply reaches the listener, together with the
        /// execution result and the caller's context.
        /// </summary>
        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            InstantMessagingCallbackListener s = (InstantMessagingCallbackListener)listener;

            if (reply is ShowIMWindowReply)
            {
                s.onShowIMWindow(result, context);
            }
            else
            {
                // Any other reply type is only logged, and the listener is not notified.
                log.error("Received unknown Reply: " + reply);
            }
            // Runs on both branches, so the listener is released after the first reply whatever
            // its type.
            this.listener = null;
        }
    }
}

/// <summary>
/// CallbackHandler for instant messaging
/// </summary>

using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.InstantMessaging
{
    /// <summary>
    /// Instant messaging related callback handler
    /// </summary>
    internal sealed class InstantMessagingCallbackHandler : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// InstantMessagingDelegateImpl creates this handler when a caller passes a listener to
        /// createIMSession. Without a listener, the request is sent with no handler.
        /// </summary>
        internal InstantMessagingCallbackHandler(InstantMessagingCallbackListener listener) : base(listener)
        {
        }

        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            InstantMessagingCallbackListener s = (InstantMessagingCallbackListener)listener;
            // Only a CreateIMSessionReply is forwarded. showIMWindow requests get the separate
            // ShowIMWindow handler instead.
            if (reply is CreateIMSessionReply)
            {
                s.onCreateIMSession(result, context);
            }
            else
            {
                // Unlike ShowIMWindow, this message leaves out the reply itself, and the listener
                // is not called.
                log.error("Received an unknown reply object.");
            }
            // Cleared on both paths, so the handler holds the listener only until the first reply.
            this.listener = null;
        }
    }
}

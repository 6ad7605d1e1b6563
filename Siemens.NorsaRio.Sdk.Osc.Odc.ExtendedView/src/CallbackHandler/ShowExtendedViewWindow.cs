using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.ExtendedView.CallbackHandler
{
    /// <summary>
    /// Callback handler for method showExtendedViewWindow that is invoked when
    /// a reply is received.
    ///
    /// It stores the callback listener object from where it was created.
    /// Don't modify this class.
    /// </summary>
    public sealed class ShowExtendedViewWindow : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// The listener is stored as the common base type and is cast back to
        /// ExtendedViewCallbackListener in onResult.
        /// </summary>
        public ShowExtendedViewWindow(ExtendedViewCallbackListener listener) : base((CommonCallbackListener)listener)
        {
        }

        /// <summary>
        /// Invoked when a reply is received.
        /// </summary>
        /// <param name="result">the result object. It defines if the request
        /// was successful or not (and also a failure reason). In the case of a successful operation,
        /// the result is of mode  ExecutionResult.SUCCESS
        /// (see <see cref="Siemens.NorsaRio.Sdk.Osc.Common.Exception.ExecutionResult"/>)</param>
        /// <param name="reply">the resulting reply.</param>
        /// <param name="context">the context object. Can be null.</param>
        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            // The listener is assumed to be set. A second reply after the listener has been
            // cleared would fail here.
            ExtendedViewCallbackListener theListener = (ExtendedViewCallbackListener)listener;
            // Only the window-specific reply carries a title, handle and process id. Any other
            // reply is logged, and the listener is not called for it.
            if (reply is ShowExtendedViewWindowReply)
            {
                ShowExtendedViewWindowReply r = (ShowExtendedViewWindowReply)reply;
                theListener.onShowExtendedViewWindow(result, r.windowTitle, r.windowHandle, r.windowProcessId, context);
            }
            else
            {
                // Assumes the reply is not null. A null reply would throw here instead of being
                // logged.
                log.error("Received unknown Reply: " + reply.ToString());
            }
            // The listener is released after the first reply, whatever its type, so each handler
            // serves one reply only.
            this.listener = null;
        }
    }
}

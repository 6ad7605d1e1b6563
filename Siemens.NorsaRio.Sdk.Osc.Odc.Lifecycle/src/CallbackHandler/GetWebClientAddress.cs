using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.OptiClient.RemoteControlObjects;
using OSCLogger = PridaLor.Logger.LogDispatcher;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle.CallbackHandler
{
    /// <summary>
    /// The callback handler for method <see cref="LifecycleCallbackListener.onGetWebClientAddress"/>
    /// </summary>
    public sealed class GetWebClientAddress : AbstractCallbackHandler
    {
        /// <summary>
        /// OSC logger.
        /// </summary>
        private static OSCLogger log = OSCLogger.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetWebClientAddress"/> class.
        /// </summary>
        /// <param name="listener"> The listener</param>
        public GetWebClientAddress(LifecycleCallbackListener listener)
            : base(listener)
        {
        }

        /// <inheritdoc/>
        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            var listener = (LifecycleCallbackListener)this.listener;
            var getWebClientAddressReply = reply as GetWebClientAddressReply;
            // A wrong or null reply type is logged as an error and the caller gets no callback at
            // all.
            if ( getWebClientAddressReply != null )
            {
                var webClientAddressInfo =
                        new WebClientAddressInfo(getWebClientAddressReply.url, getWebClientAddressReply.authId);
                // The url and authId are passed through as received, without any check.
                listener.onGetWebClientAddress(result, webClientAddressInfo, context);
            }
            else
            {
                log.error("Received unknown Reply: " + reply);
            }

            // After this point, the handler cannot deliver a second result.
            this.listener = null; // free ref to listener
        }
    }
}

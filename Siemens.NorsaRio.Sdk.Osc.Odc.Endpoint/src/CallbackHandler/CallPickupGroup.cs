/*
 * Handles the reply to a call pickup group request: a CallPickupGroupReply is reported to the
 * endpoint listener through onCallPickupGroup, with only the result and the caller's context,
 * while any other reply type is logged as a warning and the listener is not called.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint.CallbackHandler
{
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;

    using PridaLor.Logger;

    /// <summary>
    /// The callback handler for the call pickup group operation.
    /// </summary>
    public sealed class CallPickupGroup : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public CallPickupGroup(EndpointCallbackListener listener)
            : base(listener)
        {

        }

        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            var endpointListener = (EndpointCallbackListener)this.listener;

            if (reply is CallPickupGroupReply)
            {
                endpointListener.onCallPickupGroup(result, context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }

            // Runs on both branches, dropping the listener reference.
            this.listener = null;
        }
    }
}

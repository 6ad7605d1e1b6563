/*
 * Handles the reply to a GetCallCapabilities2 request: when the reply is a
 * GetCallCapabilities2Reply, its capabilities are converted by CallCapabilityStatusMapper and
 * passed with the result and context to the endpoint listener; any other reply is only logged.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint.CallbackHandler
{
    /// <summary>
    /// The callback handler for the GetCallCapabilities2 operation.
    /// </summary>
    public sealed class GetCallCapabilities2 : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public GetCallCapabilities2(EndpointCallbackListener listener)
            : base(listener)
        {

        }

        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            EndpointCallbackListener endpointListener = (EndpointCallbackListener)this.listener;
            // The as-cast gives null for any other reply type, which selects the warning branch
            // below.
            GetCallCapabilities2Reply capabilityReply = reply as GetCallCapabilities2Reply;

            if (capabilityReply != null)
            {
                endpointListener.onGetCallCapabilities2(result,
                        CallCapabilityStatusMapper.mapToAPIObject(capabilityReply.capabilities), context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }

            // Cleared whichever branch ran, so the handler keeps no listener reference afterwards.
            this.listener = null;
        }
    }
}

/*
 * Handles the reply to a GetDeviceCapabilities2 request: a GetDeviceCapabilities2Reply has its
 * capabilities converted by DeviceCapabilityStatusMapper and reported, together with the execution
 * result and the caller's context object, to the endpoint listener's onGetDeviceCapabilities2; a
 * reply of any other type is logged as a warning instead.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint.CallbackHandler
{
    /// <summary>
    /// The callback handler for the GetDeviceCapabilities2 operation.
    /// </summary>
    public sealed class GetDeviceCapabilities2 : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public GetDeviceCapabilities2(EndpointCallbackListener listener)
            : base(listener)
        {

        }

        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            // The stored listener is cast back to the endpoint listener type given to the
            // constructor.
            EndpointCallbackListener endpointListener = (EndpointCallbackListener)this.listener;
            GetDeviceCapabilities2Reply capabilityReply = reply as GetDeviceCapabilities2Reply;

            if (capabilityReply != null)
            {
                endpointListener.onGetDeviceCapabilities2(result,
                        DeviceCapabilityStatusMapper.mapToAPIObject(
                                capabilityReply.capabilities),
                        context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }

            // Dropped after either branch.
            this.listener = null;
        }
    }
}

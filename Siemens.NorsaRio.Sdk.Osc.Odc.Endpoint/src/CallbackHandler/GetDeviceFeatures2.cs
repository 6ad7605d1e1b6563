/*
 * Handles the reply to a GetDeviceFeatures2 request: the features in a GetDeviceFeatures2Reply are
 * mapped by DeviceFeatureStatusMapper and delivered with the result and context to the endpoint
 * listener's onGetDeviceFeatures2, while a reply of any other type is only logged as a warning.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint.CallbackHandler
{
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;

    using PridaLor.Logger;

    /// <summary>
    /// The callback handler for the {@code OdcGetDeviceFeatures2} operation.
    /// </summary>
    public sealed class GetDeviceFeatures2 : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public GetDeviceFeatures2(EndpointCallbackListener listener)
            : base(listener)
        {

        }

        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            EndpointCallbackListener endpointListener = (EndpointCallbackListener)this.listener;
            // Other reply types leave this null and take the warning branch, so the listener is
            // not told.
            GetDeviceFeatures2Reply featuresReply = reply as GetDeviceFeatures2Reply;

            if (featuresReply != null)
            {
                endpointListener.onGetDeviceFeatures2(result, DeviceFeatureStatusMapper.mapToAPIObject(featuresReply.features), context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }

            // Cleared on both branches.
            this.listener = null;
        }
    }
}

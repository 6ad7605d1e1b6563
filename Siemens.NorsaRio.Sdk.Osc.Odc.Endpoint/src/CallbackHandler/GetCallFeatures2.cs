/*
 * Handles the reply to a GetCallFeatures2 request: the features of a GetCallFeatures2Reply are
 * turned into API call feature states by CallFeatureStatusMapper and handed, with the result and
 * context, to the endpoint listener's onGetCallFeatures2; other reply types only produce a
 * warning.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint.CallbackHandler
{
    using Siemens.OptiClient.RemoteControlObjects;
    using Siemens.NorsaRio.Sdk.Osc.Common;
    using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;

    using PridaLor.Logger;

    /// <summary>
    /// The callback handler for the {@code OdcGetCallFeatures2} operation.
    /// </summary>
    public sealed class GetCallFeatures2 : AbstractCallbackHandler
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public GetCallFeatures2(EndpointCallbackListener listener)
            : base(listener)
        {

        }

        public override sealed void onResult(ExecutionResult result, Reply reply, object context)
        {
            EndpointCallbackListener endpointListener = (EndpointCallbackListener)this.listener;
            // Null here means the reply has some other type, in which case the listener hears
            // nothing.
            GetCallFeatures2Reply getCallFeatures2Reply = reply as GetCallFeatures2Reply;

            if (getCallFeatures2Reply != null)
            {
                endpointListener.onGetCallFeatures2(result,
                        CallFeatureStatusMapper.mapToAPIObject(getCallFeatures2Reply.features), context);
            }
            else
            {
                log.warning("Received unknown Reply: " + reply.ToString());
            }

            // Clears the listener on both branches.
            this.listener = null;
        }
    }
}

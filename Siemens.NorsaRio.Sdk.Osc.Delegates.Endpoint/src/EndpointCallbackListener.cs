/*
 * Declares the result callbacks for endpoint requests and extends CommonCallbackListener. Each
 * method passes an ExecutionResult plus the caller's context object. The get callbacks add the
 * value read, typed to match what the non-listener getter of the same name in EndpointDelegate
 * returns. Implementers must supply every method, which EndpointCallbackAdapter does with empty
 * bodies.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    public interface EndpointCallbackListener : CommonCallbackListener
    {
        void onAnswerCall(ExecutionResult result, object context);

        void onReleaseCall(ExecutionResult result, object context);

        void onDirectCallPickup( ExecutionResult result, object context);

        void onCallPickupGroup(ExecutionResult result, object context);

        void onSetDeviceFeature(ExecutionResult result, object context);

        /// <summary>
        /// Carries one DeviceFeatureStatus, the same type getDeviceFeature returns.
        /// </summary>
        void onGetDeviceFeature(ExecutionResult result, DeviceFeatureStatus status, object context);

        void onGetDeviceFeatures(ExecutionResult result, DeviceFeatureStatus[] states, object context);

        /// <summary>
        /// It has the same parameters as onGetDeviceFeatures, yet the two are separate callbacks,
        /// as are the other paired "2" methods below.
        /// </summary>
        void onGetDeviceFeatures2(ExecutionResult result, DeviceFeatureStatus[] states, object context);

        void onSetCallFeature(ExecutionResult result, object context);

        void onGetCallFeature(ExecutionResult result, CallFeatureStatus status, object context);

        void onGetCallFeatures(ExecutionResult result, CallFeatureStatus[] states, object context);

        void onGetCallFeatures2(ExecutionResult result, CallFeatureStatus[] states, object context);

        void onGetDeviceCapabilities(ExecutionResult result, DeviceCapabilityStatus[] capabilities, object context);

        void onGetDeviceCapabilities2(ExecutionResult result, DeviceCapabilityStatus[] capabilities, object context);

        void onGetCallCapabilities(ExecutionResult result, CallCapabilityStatus[] capabilities, object context);

        void onGetCallCapabilities2(ExecutionResult result, CallCapabilityStatus[] capabilities, object context);

        void onSetAudioChannelVolume(ExecutionResult result, object context);

        void onGetAudioChannelVolume(ExecutionResult result, Volume volume, object context);

        /// <summary>
        /// Receives a Volume array, the type getAudioChannels returns in its other overloads.
        /// </summary>
        void onGetAudioChannelStatus(ExecutionResult result, Volume[] volume, object context);
    }
}

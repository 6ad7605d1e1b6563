/*
 * Declares the operations a caller runs against an endpoint: answering, releasing and picking up
 * calls, reading and setting device and call features, reading capabilities, and reading and
 * setting audio channel volumes. Most operations come in three overloads: one with no extra
 * argument, one with a RequestParams argument, and one with a listener plus RequestParams. The
 * listener overloads return void, so any value read can reach the caller only through an
 * EndpointCallbackListener method, while the others return the value directly. Unsolicited changes
 * go instead to EndpointEventListener instances registered through addEndpointEventListener.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    /// <summary>
    /// EndpointDelegateFactory.getInstance returns an instance of this interface.
    /// </summary>
    public interface EndpointDelegate
    {
        void answerCall();

        void answerCall(RequestParams reqParams);

        /// <summary>
        /// The listener comes first and RequestParams last, and every listener overload in the
        /// interface keeps this order.
        /// </summary>
        void answerCall(EndpointCallbackListener listener, RequestParams reqParams);

        void releaseCall();

        void releaseCall(RequestParams reqParams);

        void releaseCall(EndpointCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// phoneNo is a plain string, and this interface enforces no format on it.
        /// </summary>
        void directCallPickup(System.String phoneNo);

        void directCallPickup(System.String phoneNo, RequestParams reqParams);

        void directCallPickup(System.String phoneNo, EndpointCallbackListener listener, RequestParams reqParams);

        void callPickupGroup();

        void callPickupGroup(RequestParams reqParams);

        void callPickupGroup(EndpointCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// The DeviceFeatureStatus passed pairs the feature with the desired active flag, so one
        /// argument both names the feature and gives its state.
        /// </summary>
        void setDeviceFeature(DeviceFeatureStatus status);

        void setDeviceFeature(DeviceFeatureStatus status, RequestParams reqParams);

        void setDeviceFeature(DeviceFeatureStatus status, EndpointCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Returns a DeviceFeatureStatus, so the answer repeats the feature asked for alongside its
        /// active flag.
        /// </summary>
        DeviceFeatureStatus getDeviceFeature(DeviceFeature feature);

        DeviceFeatureStatus getDeviceFeature(DeviceFeature feature, RequestParams reqParams);

        void getDeviceFeature(DeviceFeature feature, EndpointCallbackListener listener, RequestParams reqParams);

        DeviceFeatureStatus[] getDeviceFeatures();

        DeviceFeatureStatus[] getDeviceFeatures(RequestParams reqParams);

        void getDeviceFeatures(EndpointCallbackListener listener, RequestParams reqParams);

        DeviceFeatureStatus[] getDeviceFeatures2();

        DeviceFeatureStatus[] getDeviceFeatures2(RequestParams reqParams);

        void getDeviceFeatures2(EndpointCallbackListener listener, RequestParams reqParams);

        void setCallFeature(CallFeatureStatus status);

        void setCallFeature(CallFeatureStatus status, RequestParams reqParams);

        void setCallFeature(CallFeatureStatus status, EndpointCallbackListener listener, RequestParams reqParams);

        CallFeatureStatus getCallFeature(CallFeature feature);

        CallFeatureStatus getCallFeature(CallFeature feature, RequestParams reqParams);

        void getCallFeature(CallFeature feature, EndpointCallbackListener listener, RequestParams reqParams);

        CallFeatureStatus[] getCallFeatures();

        CallFeatureStatus[] getCallFeatures(RequestParams reqParams);

        void getCallFeatures(EndpointCallbackListener listener, RequestParams reqParams);

        CallFeatureStatus[] getCallFeatures2();

        CallFeatureStatus[] getCallFeatures2(RequestParams reqParams);

        void getCallFeatures2(EndpointCallbackListener listener, RequestParams reqParams);

        DeviceCapabilityStatus[] getDeviceCapabilities();

        DeviceCapabilityStatus[] getDeviceCapabilities(RequestParams reqParams);

        void getDeviceCapabilities(EndpointCallbackListener listener, RequestParams reqParams);

        DeviceCapabilityStatus[] getDeviceCapabilities2();

        DeviceCapabilityStatus[] getDeviceCapabilities2(RequestParams reqParams);

        void getDeviceCapabilities2(EndpointCallbackListener listener, RequestParams reqParams);

        CallCapabilityStatus[] getCallCapabilities();

        CallCapabilityStatus[] getCallCapabilities(RequestParams reqParams);

        void getCallCapabilities(EndpointCallbackListener listener, RequestParams reqParams);

        CallCapabilityStatus[] getCallCapabilities2();

        CallCapabilityStatus[] getCallCapabilities2(RequestParams reqParams);

        void getCallCapabilities2(EndpointCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Volume bundles the channel and the level, so setting needs no separate channel argument,
        /// and Volume has already limited the level to 0 to 100.
        /// </summary>
        void setAudioChannelVolume(Volume volume);

        void setAudioChannelVolume(Volume volume, RequestParams reqParams);

        void setAudioChannelVolume(Volume volume, EndpointCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Takes only the channel and returns a Volume that holds that channel's level.
        /// </summary>
        Volume getAudioChannelVolume(AudioChannel channel);

        Volume getAudioChannelVolume(AudioChannel channel, RequestParams reqParams);

        void getAudioChannelVolume(AudioChannel channel, EndpointCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Returns an array of Volume, each naming its own AudioChannel.
        /// </summary>
        Volume[] getAudioChannels();

        Volume[] getAudioChannels(RequestParams reqParams);

        void getAudioChannels(EndpointCallbackListener listener, RequestParams reqParams);

        /// <summary>
        /// Registers a listener for unsolicited endpoint events; removeEndpointEventListener below
        /// takes the same listener object to stop them.
        /// </summary>
        void addEndpointEventListener(EndpointEventListener listener);

        void removeEndpointEventListener(EndpointEventListener listener);
    }
}

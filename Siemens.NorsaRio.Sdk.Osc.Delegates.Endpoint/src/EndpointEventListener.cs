/*
 * Declares the unsolicited endpoint events: feature and capability changes, call information, and
 * audio channels being added, deleted or changed in volume. Implementers register through
 * EndpointDelegate.addEndpointEventListener.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    public interface EndpointEventListener
    {
        void onDeviceFeatureStatusChanged(DeviceFeatureStatus status);

        void onDeviceCapabilitiesChanged(DeviceCapabilityStatus[] capabilities);

        void onCallFeatureStatusChanged(CallFeatureStatus status);

        void onCallCapabilitiesChanged(CallCapabilityStatus[] capabilities);

        void onCallInformation(CallInformation info);

        void onAudioChannelAdded(Volume volume);

        void onAudioChannelDeleted(Volume volume);

        void onAudioChannelVolumeChanged(Volume volume);
    }
}

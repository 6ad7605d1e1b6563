/*
 * Implements EndpointEventListener with empty virtual handlers, so a subclass overrides only the
 * endpoint events it needs and ignores the rest. An instance is registered through
 * EndpointDelegate.addEndpointEventListener, and any event without an override is dropped.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    public class EndpointEventAdapter : EndpointEventListener
    {
        public virtual void onDeviceFeatureStatusChanged(DeviceFeatureStatus status)
        {
        }

        public virtual void onDeviceCapabilitiesChanged(DeviceCapabilityStatus[] capabilities)
        {
        }

        public virtual void onCallFeatureStatusChanged(CallFeatureStatus status)
        {
        }

        public virtual void onCallCapabilitiesChanged(CallCapabilityStatus[] capabilities)
        {
        }

        /// <summary>
        /// info may hold null parties, and CallInformation.ToString already allows for that.
        /// </summary>
        public virtual void onCallInformation(CallInformation info)
        {
        }

        public virtual void onAudioChannelAdded(Volume volume)
        {
        }

        public virtual void onAudioChannelDeleted(Volume volume)
        {
        }

        public virtual void onAudioChannelVolumeChanged(Volume volume)
        {
        }
    }
}

/*
 * Routes one asynchronous reply to the matching method of an endpoint listener, choosing the
 * method by the reply's runtime type. Before handing a payload on, it converts it into API objects
 * with the status and volume mappers. Every branch, including the fallback for an unrecognised
 * reply, clears the stored listener after it runs, so the handler delivers at most one callback
 * and then drops its listener reference. The result and the caller-supplied context pass through
 * unchanged to whichever callback is chosen.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint;
using PridaLor.Logger;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    sealed internal class EndpointCallbackHandler : AbstractCallbackHandler
    {
        public EndpointCallbackHandler(EndpointCallbackListener listener)
            : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, Object context)
        {
            EndpointCallbackListener endpointListener = (EndpointCallbackListener)this.listener;

            /*
             * MediaChannel
             */
            if (reply is AnswerCallReply)
            {
                endpointListener.onAnswerCall(result, context);
                // Releases the listener once it has been notified; the same pattern closes every
                // branch below.
                this.listener = null;
                return;
            }

            if (reply is ReleaseCallReply)
            {
                // Media channel replies (answer, release, pickup) carry no payload, so their
                // callbacks get only the result and the context.
                endpointListener.onReleaseCall(result, context);
                this.listener = null;
                return;
            }

            if (reply is DirectCallPickupReply)
            {
                endpointListener.onDirectCallPickup(result, context);
                this.listener = null;
                return;
            }

            /*
             * DeviceFeature
             */
            if (reply is SetDeviceFeatureReply)
            {
                endpointListener.onSetDeviceFeature(result, context);
                this.listener = null;
                return;
            }

            // Replies that carry data are tested with as, so the typed reference gives the payload
            // without a second cast; replies with no payload only need is.
            GetDeviceFeatureReply getDeviceFeatureReply = reply as GetDeviceFeatureReply;
            if (getDeviceFeatureReply != null)
            {
                // The feature is converted to its API form before delivery, so the listener
                // receives the API object, not the remote control object.
                endpointListener.onGetDeviceFeature(result,
                                                   DeviceFeatureStatusMapper.mapToAPIObject(getDeviceFeatureReply.feature),
                                                   context);
                this.listener = null;
                return;
            }

            GetDeviceFeaturesReply getDeviceFeaturesReply = reply as GetDeviceFeaturesReply;
            if (getDeviceFeaturesReply != null)
            {
                endpointListener.onGetDeviceFeatures(result,
                                                    DeviceFeatureStatusMapper.mapToAPIObject(getDeviceFeaturesReply.features),
                                                    context);
                this.listener = null;
                return;
            }

            /*
             * CallFeature
             */
            if (reply is SetCallFeatureReply)
            {
                endpointListener.onSetCallFeature(result, context);
                this.listener = null;
                return;
            }

            GetCallFeaturesReply getCallFeaturesReply = reply as GetCallFeaturesReply;
            if (getCallFeaturesReply != null)
            {
                endpointListener.onGetCallFeatures(result,
                                                  CallFeatureStatusMapper.mapToAPIObject(getCallFeaturesReply.features),
                                                  context);
                this.listener = null;
                return;
            }

            GetCallFeatureReply getCallFeatureReply = reply as GetCallFeatureReply;
            if (getCallFeatureReply != null)
            {
                endpointListener.onGetCallFeature(result,
                                                  CallFeatureStatusMapper.mapToAPIObject(getCallFeatureReply.feature),
                                                  context);
                this.listener = null;
                return;
            }

            /*
             * Capability
             */
            GetDeviceCapabilitiesReply getDeviceCapabilitiesReply = reply as GetDeviceCapabilitiesReply;
            if (getDeviceCapabilitiesReply != null)
            {
                // Capabilities go through DeviceCapabilityStatusMapper, so a null capabilities
                // array reaches the listener as an empty array, because both of that mapper's
                // array overloads return one for null input.
                endpointListener.onGetDeviceCapabilities(result,
                                                        DeviceCapabilityStatusMapper.mapToAPIObject(getDeviceCapabilitiesReply.capabilities),
                                                        context);
                this.listener = null;
                return;
            }

            GetCallCapabilityStatusReply getCallCapabilityStatusReply = reply as GetCallCapabilityStatusReply;
            if (getCallCapabilityStatusReply != null)
            {
                endpointListener.onGetCallCapabilities(result,
                                                      CallCapabilityStatusMapper.mapToAPIObject(getCallCapabilityStatusReply.capabilities),
                                                      context);
                this.listener = null;
                return;
            }

            /*
             * AudioChannel/Volume
             */
            GetAudioChannelVolumeReply getAudioChannelVolumeReply = reply as GetAudioChannelVolumeReply;
            if (getAudioChannelVolumeReply != null)
            {
                // The volume of a single channel is mapped before delivery; the set reply below
                // carries no data, so onSetAudioChannelVolume receives only the result and the
                // context.
                endpointListener.onGetAudioChannelVolume(result, VolumeMapper.mapToAPIObject(getAudioChannelVolumeReply.volume), context);
                this.listener = null;
                return;
            }
            if (reply is SetAudioChannelVolumeReply)
            {
                endpointListener.onSetAudioChannelVolume(result, context);
                this.listener = null;
                return;
            }
            GetAudioChannelsReply getAudioChannelsReply = reply as GetAudioChannelsReply;
            if (getAudioChannelsReply != null)
            {
                // The list of audio channels is reported through onGetAudioChannelStatus, with
                // each channel's volume mapped by VolumeMapper.
                endpointListener.onGetAudioChannelStatus(result, VolumeMapper.mapToAPIObject(getAudioChannelsReply.volumes), context);
                this.listener = null;
                return;
            }

            // Reached by any reply type not tested above, including a null reply, which matches no
            // is or as test; the listener gets no callback in that case but is still released
            // below.
            log.warning("Received unknown Reply: " + reply, new Object[0]);

            this.listener = null;
            return;
        }

        private static LogDispatcher log = LogDispatcher.Instance;
    }
}

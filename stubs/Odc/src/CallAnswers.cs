// Stands in for the desktop client ODC: its phone line (calls made and released, call and device features, audio volumes) and the connection events it reports (BCom).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The user's phone: one line with at most one call. A call made goes through INITIATED,
    /// RINGBACK and CONNECTED, a released one ends with TERMINATED; each step is sent as a
    /// ConnectionEvent when the connection event filter holds its type, and the call capabilities
    /// change with it. Call features (mute, record, ...) need a call; device features and audio
    /// volumes are kept as set.
    /// </summary>
    public partial class OdcRequestHandler
    {
        private readonly object lineLock = new object();
        private int lastConnectionNumber = 0;
        private string connectionId;
        private CallParty callingParty;
        private CallParty calledParty;
        private ConnectionEventType[] connectionEventFilter = new ConnectionEventType[0];
        private readonly Dictionary<CallFeature, bool> callFeatures = new Dictionary<CallFeature, bool>();
        private readonly Dictionary<DeviceFeatureEnum, bool> deviceFeatures = new Dictionary<DeviceFeatureEnum, bool>();
        private readonly Dictionary<AudioChannel, int> volumes = new Dictionary<AudioChannel, int>();
        /// <summary>
        /// The mailbox holds two messages nobody has listened to yet, until the voicemail access
        /// window is opened.
        /// </summary>
        private int unhearedVoiceMails = 2;
        private int lastWindowHandle = 0x1000;

        /// <summary>
        /// The audio channels of the stand-in's device, each at half volume until set.
        /// </summary>
        private static readonly AudioChannel[] VOLUME_CHANNELS =
        {
            AudioChannel.VOLUME_HANDSET_IN, AudioChannel.VOLUME_HANDSET_OUT,
            AudioChannel.VOLUME_HANDSFREE_IN, AudioChannel.VOLUME_HANDSFREE_OUT,
            AudioChannel.VOLUME_HEADSET_IN, AudioChannel.VOLUME_HEADSET_OUT,
            AudioChannel.VOLUME_RINGER_IN
        };

        #region Calls

        private Reply Answer(MakeCallByNumberRequest request)
        {
            MakeCall(request.number, null);
            return new MakeCallByNumberReply();
        }

        private Reply Answer(MakeCallFromGivenDeviceRequest request)
        {
            MakeCall(request.deviceToCall, request.deviceToUse);
            return new MakeCallFromGivenDeviceReply();
        }

        private Reply Answer(ReleaseCallRequest request)
        {
            ConnectionEvent terminated;
            lock (lineLock)
            {
                if (connectionId == null)
                {
                    throw new InvalidOperationException("There is no call to release.");
                }
                terminated = NewConnectionEvent(ConnectionEventType.TERMINATED);
                connectionId = null;
                callingParty = null;
                calledParty = null;
                callFeatures.Clear();
            }
            SendConnectionEvent(terminated);
            SendEvent(new CallCapabilityStatusChangedEvent { capabilities = CallCapabilities() });
            return new ReleaseCallReply();
        }

        /// <summary>
        /// The line only places calls; no call ever alerts at it, so there is nothing to answer or
        /// to pick up.
        /// </summary>
        private Reply Answer(AnswerCallRequest request)
        {
            throw new InvalidOperationException("No call is alerting.");
        }

        private Reply Answer(CallPickupGroupRequest request)
        {
            throw new InvalidOperationException("No call is alerting in the pickup group.");
        }

        private Reply Answer(DirectCallPickupRequest request)
        {
            throw new InvalidOperationException("No call is alerting at " + request.phoneNumber + ".");
        }

        private Reply Answer(GetNumberOfUnhearedVoiceMailsRequest request)
        {
            lock (lineLock)
            {
                return new GetNumberOfUnhearedVoiceMailsReply { numberOfUnhearedVoiceMails = unhearedVoiceMails };
            }
        }

        private Reply Answer(SetConnectionEventFilterRequest request)
        {
            lock (lineLock)
            {
                connectionEventFilter = request.eventFilter ?? new ConnectionEventType[0];
            }
            return new SetConnectionEventFilterReply();
        }

        private Reply Answer(DeleteConnectionEventFilterRequest request)
        {
            lock (lineLock)
            {
                connectionEventFilter = new ConnectionEventType[0];
            }
            return new DeleteConnectionEventFilterReply();
        }

        /// <summary>
        /// Places the call from the own number (or the given device) and lets it be answered at
        /// once.
        /// </summary>
        private void MakeCall(string number, string fromDevice)
        {
            if (string.IsNullOrEmpty(number))
            {
                throw new ArgumentException("No number to call.");
            }
            List<ConnectionEvent> progress = new List<ConnectionEvent>();
            lock (lineLock)
            {
                if (connectionId != null)
                {
                    throw new InvalidOperationException("The line is busy with the call to " + calledParty.number + ".");
                }
                connectionId = "conn-" + (++lastConnectionNumber);
                callingParty = new CallParty { userID = state.OwnUserId, name = state.OwnUserId, number = fromDevice ?? state.OwnUserId };
                calledParty = new CallParty { number = number };
                // A real line stays at ringback until the far end answers or the call fails. This
                // stub builds initiated, ringback and connected together in one request, so every
                // call it places is reported as answered before MakeCall returns.
                progress.Add(NewConnectionEvent(ConnectionEventType.INITIATED));
                progress.Add(NewConnectionEvent(ConnectionEventType.RINGBACK));
                progress.Add(NewConnectionEvent(ConnectionEventType.CONNECTED));
            }
            foreach (ConnectionEvent evt in progress)
            {
                SendConnectionEvent(evt);
            }
            SendEvent(new CallCapabilityStatusChangedEvent { capabilities = CallCapabilities() });
        }

        private ConnectionEvent NewConnectionEvent(ConnectionEventType type)
        {
            return new ConnectionEvent
            {
                eventType = type,
                connectionId = connectionId,
                calling = callingParty,
                called = calledParty,
                features = new Property[0],
                properties = new Property[0]
            };
        }

        private void SendConnectionEvent(ConnectionEvent evt)
        {
            bool wanted;
            lock (lineLock)
            {
                wanted = Array.IndexOf(connectionEventFilter, evt.eventType) >= 0;
            }
            if (wanted)
            {
                SendEvent(evt);
            }
        }

        #endregion

        #region Call and device features and capabilities

        private Reply Answer(GetCallCapabilityStatusRequest request)
        {
            return new GetCallCapabilityStatusReply { capabilities = CallCapabilities() };
        }

        private Reply Answer(GetCallCapabilities2Request request)
        {
            List<Property> properties = new List<Property>();
            foreach (CallCapabilityStatus status in CallCapabilities())
            {
                properties.Add(new Property { key = "CALL_CAPABILITY_" + status.capability, value = status.isAvailable.ToString() });
            }
            return new GetCallCapabilities2Reply { capabilities = properties.ToArray() };
        }

        /// <summary>
        /// Without a call nothing can be done; a connected call can be released, muted, recorded
        /// and moved to the second set.
        /// </summary>
        private CallCapabilityStatus[] CallCapabilities()
        {
            bool inCall;
            lock (lineLock)
            {
                inCall = connectionId != null;
            }
            return new[]
            {
                new CallCapabilityStatus { capability = CallCapability.CAN_ANSWER, isAvailable = false },
                new CallCapabilityStatus { capability = CallCapability.CAN_RELEASE, isAvailable = inCall },
                new CallCapabilityStatus { capability = CallCapability.CAN_MUTE, isAvailable = inCall },
                new CallCapabilityStatus { capability = CallCapability.CAN_RECORD, isAvailable = inCall },
                new CallCapabilityStatus { capability = CallCapability.CAN_TRANSMIT_VIDEO, isAvailable = false },
                new CallCapabilityStatus { capability = CallCapability.CAN_ACTIVATE_SECOND_SET, isAvailable = inCall }
            };
        }

        private Reply Answer(SetCallFeatureRequest request)
        {
            if (request.feature == null || request.feature.feature == CallFeature.NONE)
            {
                throw new ArgumentException("No call feature given.");
            }
            lock (lineLock)
            {
                if (connectionId == null)
                {
                    throw new InvalidOperationException("Call features need a call.");
                }
                // Only the flag is recorded and the change event raised. No audio is muted or
                // recorded, unlike a real phone line, where these features act on the call itself.
                callFeatures[request.feature.feature] = request.feature.status;
            }
            SendEvent(new CallFeatureStatusChangedEvent { feature = new CallFeatureStatus { feature = request.feature.feature, status = request.feature.status } });
            return new SetCallFeatureReply();
        }

        private Reply Answer(GetCallFeatureRequest request)
        {
            return new GetCallFeatureReply { feature = CallFeatureStatusOf(request.feature) };
        }

        private Reply Answer(GetCallFeaturesRequest request)
        {
            return new GetCallFeaturesReply { features = CallFeatureStatuses().ToArray() };
        }

        private Reply Answer(GetCallFeatures2Request request)
        {
            List<Property> properties = new List<Property>();
            foreach (CallFeatureStatus status in CallFeatureStatuses())
            {
                properties.Add(new Property { key = "CALL_FEATURE_" + status.feature, value = status.status.ToString() });
            }
            return new GetCallFeatures2Reply { features = properties.ToArray() };
        }

        private List<CallFeatureStatus> CallFeatureStatuses()
        {
            List<CallFeatureStatus> statuses = new List<CallFeatureStatus>();
            foreach (CallFeature feature in Enum.GetValues(typeof(CallFeature)))
            {
                if (feature != CallFeature.NONE)
                {
                    statuses.Add(CallFeatureStatusOf(feature));
                }
            }
            return statuses;
        }

        private CallFeatureStatus CallFeatureStatusOf(CallFeature feature)
        {
            bool active;
            lock (lineLock)
            {
                callFeatures.TryGetValue(feature, out active);
            }
            return new CallFeatureStatus { feature = feature, status = active };
        }

        private Reply Answer(SetDeviceFeatureRequest request)
        {
            if (request.feature == null || request.feature.feature == DeviceFeatureEnum.NONE)
            {
                throw new ArgumentException("No device feature given.");
            }
            lock (lineLock)
            {
                deviceFeatures[request.feature.feature] = request.feature.status;
            }
            SendEvent(new DeviceFeatureStatusChangedEvent { feature = new DeviceFeatureStatus { feature = request.feature.feature, status = request.feature.status } });
            return new SetDeviceFeatureReply();
        }

        private Reply Answer(GetDeviceFeatureRequest request)
        {
            return new GetDeviceFeatureReply { feature = DeviceFeatureStatusOf(request.feature) };
        }

        private Reply Answer(GetDeviceFeaturesRequest request)
        {
            return new GetDeviceFeaturesReply { features = DeviceFeatureStatuses().ToArray() };
        }

        /// <summary>
        /// The second form names the features as the communication layer does, without the
        /// underscores inside the name (DEVICE_FEATURE_DONOTDISTURB).
        /// </summary>
        private Reply Answer(GetDeviceFeatures2Request request)
        {
            List<Property> properties = new List<Property>();
            foreach (DeviceFeatureStatus status in DeviceFeatureStatuses())
            {
                properties.Add(new Property { key = "DEVICE_FEATURE_" + status.feature.ToString().Replace("_", ""), value = status.status.ToString() });
            }
            return new GetDeviceFeatures2Reply { features = properties.ToArray() };
        }

        private List<DeviceFeatureStatus> DeviceFeatureStatuses()
        {
            List<DeviceFeatureStatus> statuses = new List<DeviceFeatureStatus>();
            foreach (DeviceFeatureEnum feature in Enum.GetValues(typeof(DeviceFeatureEnum)))
            {
                if (feature != DeviceFeatureEnum.NONE)
                {
                    statuses.Add(DeviceFeatureStatusOf(feature));
                }
            }
            return statuses;
        }

        private DeviceFeatureStatus DeviceFeatureStatusOf(DeviceFeatureEnum feature)
        {
            bool active;
            lock (lineLock)
            {
                deviceFeatures.TryGetValue(feature, out active);
            }
            return new DeviceFeatureStatus { feature = feature, status = active };
        }

        /// <summary>
        /// The stand-in's device is a CTI-controlled SIP phone without video.
        /// </summary>
        private Reply Answer(GetDeviceCapabilitiesRequest request)
        {
            return new GetDeviceCapabilitiesReply { capabilities = DeviceCapabilities() };
        }

        private Reply Answer(GetDeviceCapabilities2Request request)
        {
            List<Property> properties = new List<Property>();
            foreach (DeviceCapabilityStatus status in DeviceCapabilities())
            {
                properties.Add(new Property { key = "DEVICE_CAPABILITY_" + status.capability, value = status.isEnabled.ToString() });
            }
            return new GetDeviceCapabilities2Reply { capabilities = properties.ToArray() };
        }

        private static DeviceCapabilityStatus[] DeviceCapabilities()
        {
            return new[]
            {
                new DeviceCapabilityStatus { capability = DeviceCapability.CTI_CONTROL, isEnabled = true },
                new DeviceCapabilityStatus { capability = DeviceCapability.SIP_ENDPOINT, isEnabled = true },
                new DeviceCapabilityStatus { capability = DeviceCapability.VIDEO, isEnabled = false },
                new DeviceCapabilityStatus { capability = DeviceCapability.VIDEO_CALL, isEnabled = false }
            };
        }

        #endregion

        #region Audio channels

        private Reply Answer(GetAudioChannelsRequest request)
        {
            List<Volume> result = new List<Volume>();
            foreach (AudioChannel channel in VOLUME_CHANNELS)
            {
                result.Add(new Volume { type = channel, volume = VolumeOf(channel) });
            }
            return new GetAudioChannelsReply { volumes = result.ToArray() };
        }

        /// <summary>
        /// A device channel (handset, headset, hands-free) is answered with its output volume; a
        /// volume channel with its own volume.
        /// </summary>
        private Reply Answer(GetAudioChannelVolumeRequest request)
        {
            AudioChannel channel = request.audioChannel;
            switch (channel)
            {
                case AudioChannel.CHANNEL_HANDSET:
                    channel = AudioChannel.VOLUME_HANDSET_OUT;
                    break;
                case AudioChannel.CHANNEL_HEADSET:
                    channel = AudioChannel.VOLUME_HEADSET_OUT;
                    break;
                case AudioChannel.CHANNEL_HANDSFREE:
                    channel = AudioChannel.VOLUME_HANDSFREE_OUT;
                    break;
            }
            if (Array.IndexOf(VOLUME_CHANNELS, channel) < 0)
            {
                throw new ArgumentException("The device has no audio channel " + request.audioChannel + ".");
            }
            return new GetAudioChannelVolumeReply { volume = new Volume { type = channel, volume = VolumeOf(channel) } };
        }

        private Reply Answer(SetAudioChannelVolumeRequest request)
        {
            if (request.volume == null || Array.IndexOf(VOLUME_CHANNELS, request.volume.type) < 0)
            {
                throw new ArgumentException("The device has no such audio channel.");
            }
            if (request.volume.volume < 0 || request.volume.volume > 100)
            {
                throw new ArgumentException("A volume is 0 to 100 percent.");
            }
            lock (lineLock)
            {
                // The volume is only stored for later reads and reported by event. No device
                // output changes, as it would on a real phone.
                volumes[request.volume.type] = request.volume.volume;
            }
            SendEvent(new AudioChannelVolumeChangedEvent { volume = new Volume { type = request.volume.type, volume = request.volume.volume } });
            return new SetAudioChannelVolumeReply();
        }

        private int VolumeOf(AudioChannel channel)
        {
            lock (lineLock)
            {
                int volume;
                return volumes.TryGetValue(channel, out volume) ? volume : 50;
            }
        }

        #endregion

        #region Call control windows

        /// <summary>
        /// The call control window is opened (or brought to front) and reported with its title,
        /// a window handle and the stand-in's process id.
        /// </summary>
        private Reply Answer(ShowCallControlWindowRequest request)
        {
            lock (lineLock)
            {
                string title = connectionId != null ? "Call with " + calledParty.number : "Call Control";
                // No window is created here. The handle is only a counter, so the first reply
                // gives 0x1001, and the process id is this stub's own. A real client would return
                // the handle of the window it shows.
                return new ShowCallControlWindowReply { windowTitle = title, windowHandle = System.Threading.Interlocked.Increment(ref lastWindowHandle), windowProcessId = Process.GetCurrentProcess().Id };
            }
        }

        /// <summary>
        /// The user listens to the mailbox: every message is heard, and the clients are told.
        /// </summary>
        private Reply Answer(ShowVoiceMailAccessWindowRequest request)
        {
            lock (lineLock)
            {
                unhearedVoiceMails = 0;
            }
            SendEvent(new NumberOfUnhearedVoiceMailsChanged { numberOfUnhearedVoiceMails = 0 });
            return new ShowVoiceMailAccessWindowReply();
        }

        private Reply Answer(ShowVoiceMailConfigurationWindowRequest request)
        {
            // The stub opens no window and only replies, where a real client would show its
            // configuration window.
            return new ShowVoiceMailConfigurationWindowReply();
        }

        private Reply Answer(ShowEMailConfigurationWindowRequest request)
        {
            return new ShowEMailConfigurationWindowReply();
        }

        private Reply Answer(ShowDirectorySearchWindowRequest request)
        {
            return new ShowDirectorySearchWindowReply();
        }

        /// <summary>
        /// Both forms of the directory search window are answered with the same reply.
        /// </summary>
        private Reply Answer(ShowDirectorySearchWindow2Request request)
        {
            return new ShowDirectorySearchWindowReply();
        }

        #endregion
    }
}

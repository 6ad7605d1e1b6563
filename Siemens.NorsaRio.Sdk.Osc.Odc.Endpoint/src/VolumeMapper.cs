/*
 * Translates volume settings between the OptiClient remote-control Volume and the API Volume in
 * both directions, switching on the audio channel and copying the volume level unchanged. Seven
 * channels, the handset, handsfree and headset inputs and outputs plus the ringer input, map one
 * to one each way. The array overload feeds each element through the single-item conversion; the
 * API-to-ODC direction has only a single-item conversion.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;

    using ApiAudioChannel = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.AudioChannel;

    using OdcAudioChannel = Siemens.OptiClient.RemoteControlObjects.AudioChannel;

    internal sealed class VolumeMapper
    {
        /// <summary>
        /// Converts a ODC volume state to a API volume state.
        /// </summary>
        /// <param name="odcVolume">The ODC volume state.</param>
        /// <returns>The API volume state.</returns>
        internal static Volume mapToAPIObject(OptiClient.RemoteControlObjects.Volume odcVolume)
        {
            // Left unassigned here; every switch branch, including default, sets it.
            ApiAudioChannel audioChannel;

            switch (odcVolume.type)
            {
                case OdcAudioChannel.VOLUME_HANDSET_IN:
                    audioChannel = ApiAudioChannel.HANDSET_INPUT;
                    break;
                case OdcAudioChannel.VOLUME_HANDSFREE_IN:
                    audioChannel = ApiAudioChannel.HANDSFREE_INPUT;
                    break;
                case OdcAudioChannel.VOLUME_HEADSET_IN:
                    audioChannel = ApiAudioChannel.HEADSET_INPUT;
                    break;
                case OdcAudioChannel.VOLUME_RINGER_IN:
                    audioChannel = ApiAudioChannel.RINGER_INPUT;
                    break;
                case OdcAudioChannel.VOLUME_HANDSET_OUT:
                    audioChannel = ApiAudioChannel.HANDSET_OUTPUT;
                    break;
                case OdcAudioChannel.VOLUME_HANDSFREE_OUT:
                    audioChannel = ApiAudioChannel.HANDSFREE_OUTPUT;
                    break;
                case OdcAudioChannel.VOLUME_HEADSET_OUT:
                    audioChannel = ApiAudioChannel.HEADSET_OUTPUT;
                    break;
                // Any ODC channel not listed above maps to UNKNOWN instead of failing.
                default:
                    audioChannel = ApiAudioChannel.UNKNOWN;
                    break;
            }

            // The volume level is copied as is, with no scaling or range check.
            return new Volume(audioChannel, odcVolume.volume);
        }

        /// <summary>
        /// Converts a ODC volume states to a API volume states.
        /// </summary>
        /// <param name="odcVolumes">The ODC volume states.</param>
        /// <returns>The API volume states.</returns>
        internal static Volume[] mapToAPIObject(OptiClient.RemoteControlObjects.Volume[] odcVolumes)
        {
            // A null array yields an empty array, and an empty array likewise yields an empty one,
            // so callers never get null back.
            if (odcVolumes != null)
            {
                // For this one-dimensional array GetLength(0) equals its Length.
                var resultCount = odcVolumes.GetLength(0);
                var result = new Volume[resultCount];

                for (int i = 0; i < resultCount; i++)
                {
                    // Order is kept: result[i] is the conversion of odcVolumes[i].
                    result[i] = VolumeMapper.mapToAPIObject(odcVolumes[i]);
                }

                return result;
            }
            else
            {
                return new Volume[0];
            }

        }

        /// <summary>
        /// Converts an API volume state to a ODC volume state.
        /// </summary>
        /// <param name="apiVolume">The API volume state.</param>
        /// <returns>The ODC volume state.</returns>
        internal static OptiClient.RemoteControlObjects.Volume mapToODCObject(Volume apiVolume)
        {
            // Starts at the enum's zero value, which is what UNKNOWN or any API channel not listed
            // below ends up with, since the switch has no default case.
            OdcAudioChannel type = default(OdcAudioChannel);

            // Inverse of the switch in the ODC-to-API conversion, for the same seven channels.
            switch (apiVolume.getAudioChannel())
            {
                case ApiAudioChannel.HANDSET_INPUT:
                    type = OdcAudioChannel.VOLUME_HANDSET_IN;
                    break;
                case ApiAudioChannel.HANDSFREE_INPUT:
                    type = OdcAudioChannel.VOLUME_HANDSFREE_IN;
                    break;
                case ApiAudioChannel.HEADSET_INPUT:
                    type = OdcAudioChannel.VOLUME_HEADSET_IN;
                    break;
                case ApiAudioChannel.RINGER_INPUT:
                    type = OdcAudioChannel.VOLUME_RINGER_IN;
                    break;
                case ApiAudioChannel.HANDSET_OUTPUT:
                    type = OdcAudioChannel.VOLUME_HANDSET_OUT;
                    break;
                case ApiAudioChannel.HANDSFREE_OUTPUT:
                    type = OdcAudioChannel.VOLUME_HANDSFREE_OUT;
                    break;
                case ApiAudioChannel.HEADSET_OUTPUT:
                    type = OdcAudioChannel.VOLUME_HEADSET_OUT;
                    break;
            }

            // The level from getVolume is copied unchanged.
            return new OptiClient.RemoteControlObjects.Volume() { type = type, volume = apiVolume.getVolume() };
        }
    }
}

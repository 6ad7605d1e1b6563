/*
 * Translates the SDK's audio channel enum into the remote-control enum of the same name, matching
 * members by name. It maps in this one direction only and logs nothing.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using ODCEndpoint = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    sealed class AudioChannelMapper
    {
        internal static ODCEndpoint.AudioChannel mapToODCObject(AudioChannel apiAudioChannel)
        {
            // Handset is both the first case and the fallback: any input without a case below
            // keeps this initial value and is returned as handset.
            ODCEndpoint.AudioChannel retVal = ODCEndpoint.AudioChannel.CHANNEL_HANDSET;

            switch (apiAudioChannel)
            {
                case AudioChannel.CHANNEL_HANDSET:
                    retVal = ODCEndpoint.AudioChannel.CHANNEL_HANDSET;
                    break;

                case AudioChannel.CHANNEL_HEADSET:
                    retVal = ODCEndpoint.AudioChannel.CHANNEL_HEADSET;
                    break;

                case AudioChannel.CHANNEL_USB:
                    retVal = ODCEndpoint.AudioChannel.CHANNEL_USB;
                    break;

                case AudioChannel.CHANNEL_SIP:
                    retVal = ODCEndpoint.AudioChannel.CHANNEL_SIP;
                    break;

                case AudioChannel.CHANNEL_HANDSFREE:
                    retVal = ODCEndpoint.AudioChannel.CHANNEL_HANDSFREE;
                    break;

                case AudioChannel.CHANNEL_VIRTUAL:
                    retVal = ODCEndpoint.AudioChannel.CHANNEL_VIRTUAL;
                    break;

                case AudioChannel.CHANNEL_SIP_ALT:
                    retVal = ODCEndpoint.AudioChannel.CHANNEL_SIP_ALT;
                    break;
            }


        return retVal;
        }
    }
}

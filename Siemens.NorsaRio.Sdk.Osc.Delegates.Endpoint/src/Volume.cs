/*
 * Pairs an AudioChannel with a volume level held as an integer percentage from 0 to 100, and
 * defines the enums for audio channels, call and device capabilities, and call and device
 * features. The constructor and setVolume both reject levels outside that range, so every Volume
 * holds a valid level. Equality and hashing compare the channel and the level together.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    public class Volume
    {
        private AudioChannel channelField;
        private int volumeField;

        public Volume(AudioChannel channel, int volume)
        {
            // The check runs before any field is assigned: 0 and 100 pass, while -1 or 101 throw
            // IndexOutOfRangeException.
            if (volume < 0 || volume > 100)
            {
                throw new IndexOutOfRangeException("Volume must have a value between 0 and 100 percent");
            }
            volumeField = volume;
            channelField = channel;
        }

        public void setVolume(int volume)
        {
            // When a value is rejected the previous level stays, because the assignment below is
            // skipped.
            if (volume < 0 || volume > 100)
            {
                throw new IndexOutOfRangeException("Volume must have a value between 0 and 100 percent");
            }
            volumeField = volume;
        }

        /// <summary>
        /// Gets the volume
        /// </summary>
        /// <returns> volume </returns>
        public int getVolume()
        {
            return volumeField;
        }

        /// <summary>
        /// Sets the audio channel.
        /// </summary>
        public void getAudioChannel(AudioChannel channel)
        {
            // This overload stores the given channel without any check.
            this.channelField = channel;
        }

        /// <summary>
        /// Returns the audio channel.
        /// </summary>
        /// <returns> channel </returns>
        public AudioChannel getAudioChannel()
        {
            return channelField;
        }

        override public bool Equals(Object obj)
        {
            if (obj is Volume)
            {
                // A null obj or a non-Volume fails the is test and gives false, but a subclass of
                // Volume can still compare equal.
                if (this.channelField == ((Volume) obj).getAudioChannel() && volumeField == ((Volume) obj).getVolume())
                {
                    return true;
                }
            }

            return false;
        }

        override public int GetHashCode()
        {
            // An enum's hash code follows its underlying value, so CHANNEL_RINGER (2) at volume 50
            // gives 100, and CHANNEL_UNKNOWN or a volume of 0 always gives 0. Equal volumes still
            // get equal hashes.
            return volumeField * channelField.GetHashCode();
        }

        override public String ToString()
        {
            return "<Volume Channel=\"" + this.channelField.ToString() +
               "\" Volume=\"" + this.volumeField.ToString() +
               "\" /Volume>\n";
        }
    }


    public enum AudioChannel
    {
        CHANNEL_UNKNOWN,
        CHANNEL_MICROPHONE,
        CHANNEL_RINGER,
        CHANNEL_SECONDSET,
        CHANNEL_FREESET,
        CHANNEL_HANDSET,
        CHANNEL_HEADSET,
        CHANNEL_MAIN,
        CHANNEL_USB,
        CHANNEL_SIP,
        CHANNEL_VIRTUAL,
        CHANNEL_SIP_ALT,
        HANDSET_INPUT,
        HANDSET_OUTPUT,
        HANDSFREE_INPUT,
        HANDSFREE_OUTPUT,
        HEADSET_INPUT,
        HEADSET_OUTPUT,
        RINGER_INPUT,
        /// <summary>
        /// Each alias shares its target's value: UNKNOWN is 0 like CHANNEL_UNKNOWN, and
        /// CHANNEL_HANDSFREE is 4 like CHANNEL_FREESET. Equals therefore treats them alike, and
        /// ToString may print either name.
        /// </summary>
        UNKNOWN = CHANNEL_UNKNOWN,
        CHANNEL_HANDSFREE = CHANNEL_FREESET
    }
    public enum CallCapability
    {
        NONE,
        CAN_ANSWER,
        CAN_RELEASE,
        CAN_RECORD,
        CAN_MUTE,
        CAN_TRANSMIT_VIDEO,
        CAN_ACTIVATE_SECOND_SET,
        CAN_PICKUP_CALL_GROUP
    }
    public enum CallFeature
    {
        NONE,
        MUTE,
        RECORD,
        SECONDSET,
        HEADSET,
        FREESET,
        TRANSMIT_VIDEO,
        PICKUP_GROUP
    }
    public enum DeviceCapability
    {
        NONE,
        VIDEO,
        CTI_CONTROL,
        SIP_ENDPOINT,
        VIDEO_CALL
    }
    public enum DeviceFeature
    {
        NONE,
        DO_NOT_DISTURB,
        SECOND_CALL_WAITING,
        SECOND_CALL_WITHOUT_TONE,
        SILENCE,
        NAME_DIALING,
        CAMERA,
        VIDEO_CALL,
        ENABLE_DND = DO_NOT_DISTURB,
        VIDEO = VIDEO_CALL
    }
}

/*
 * Defines the four voice media states, with ids 1000 to 1003, as shared instances. Each id is also
 * available as a constant and through the States enum, and the private constructor keeps these
 * fields the only instances.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

public class VoiceMediaState : MediaState
{
    public const int VOICE_MEDIA_STATE_UNKNOWN_ID = 1000;

    public const int VOICE_MEDIA_STATE_AVAILABLE_ID = 1001;

    public const int VOICE_MEDIA_STATE_BUSY_ID = 1002;

    public const int VOICE_MEDIA_STATE_OFFLINE_ID = 1003;

    public static VoiceMediaState VOICE_MEDIA_STATE_UNKNOWN = new VoiceMediaState(1000, "VOICE_MEDIA_STATE_UNKNOWN");

    public static VoiceMediaState VOICE_MEDIA_STATE_AVAILABLE = new VoiceMediaState(1001, "VOICE_MEDIA_STATE_AVAILABLE");

    public static VoiceMediaState VOICE_MEDIA_STATE_BUSY = new VoiceMediaState(1002, "VOICE_MEDIA_STATE_BUSY");

    public static VoiceMediaState VOICE_MEDIA_STATE_OFFLINE = new VoiceMediaState(1003, "VOICE_MEDIA_STATE_OFFLINE");

    /// <summary>The state ids by name (the Outlook add-in's call buttons).</summary>
    public enum States { UNKNOWN = 1000, AVAILABLE = 1001, BUSY = 1002, NOT_AVAILABLE = 1003 }

    private VoiceMediaState(int id, string name)
        : base(id, name)
    {
    }
}

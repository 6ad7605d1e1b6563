/*
 * Holds media kinds as bit flags and the states of a call connection, each with alias names that
 * share the values of the base members.
 */
namespace Siemens.OptiClient.Base
{
  using System;

  [Flags]
  public enum MediaTypes
  {
    None = 0,
    Voice = 1,
    /// <summary>
    /// An alias equals its base value, so Voice | Video is 3 whichever names are used.
    /// </summary>
    VOICE = Voice,
    Video = 2,
    Data = 4,
    Conference = 8,
    MEDIA_TYPE_AUDIO = Voice,
    MEDIA_TYPE_VIDEO = Video,
    MEDIA_TYPE_IM = 16,
    MEDIA_TYPE_SCREEN = 32,
    // the names Elmerio.OptiClient.ServletServices uses
    AUDIO = Voice,
    AudioOut = Voice,
    Speech = Voice
  }

  public enum ConnectionState
  {
    Idle,
    Connecting,
    Alerting,
    Connected,
    Held,
    Disconnected,
    // the names Elmerio.OptiClient.ServletServices uses
    Active = Connected,
    Hold = Held,
    Incoming = Alerting,
    Ringing = Alerting,
    Terminated = Disconnected
  }
}

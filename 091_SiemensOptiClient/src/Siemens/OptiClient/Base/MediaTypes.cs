namespace Siemens.OptiClient.Base
{
  using System;

  [Flags]
  public enum MediaTypes
  {
    None = 0,
    Voice = 1,
    VOICE = Voice,
    Video = 2,
    Data = 4,
    Conference = 8
  }

  public enum ConnectionState
  {
    Idle,
    Connecting,
    Alerting,
    Connected,
    Held,
    Disconnected
  }
}

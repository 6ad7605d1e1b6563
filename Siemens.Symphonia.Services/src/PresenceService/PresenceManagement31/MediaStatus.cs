namespace Siemens.Symphonia.Services.PresenceService
{
  public partial class PresenceManagement31
  {
    /// <summary>
    /// The state of a user's media (device).
    /// </summary>
    public enum MediaStatus
    {
      Unknown,
      Available,
      Busy,
      Offline,
    }
  }
}

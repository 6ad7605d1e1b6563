namespace Siemens.Symphonia.Services.PresenceService
{
  public partial class PresenceManagement31
  {
    /// <summary>
    /// The state of a user's instant messaging.
    /// </summary>
    public enum InstantMessagingStatus
    {
      Unknown,
      Online,
      Offline,
    }
  }
}

namespace Siemens.Symphonia.Services.PresenceService
{
  public partial class PresenceManagement31
  {
    /// <summary>
    /// Which part of the presence a request concerns.
    /// </summary>
    public enum StatusTypes
    {
      All,
      Media,
      EventBroker,
    }
  }
}

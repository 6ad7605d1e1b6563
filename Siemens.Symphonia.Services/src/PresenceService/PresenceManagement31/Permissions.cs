namespace Siemens.Symphonia.Services.PresenceService
{
  public partial class PresenceManagement31
  {
    /// <summary>
    /// The state of a presence subscription between a watcher and a watched user.
    /// </summary>
    public enum Permissions
    {
      None,
      Any,
      Accepted,
      Blocked,
      Requested,
      ALLOWED,
      DENIED,
      PENDING,
      ERROR,
      NONE = None, // the servlet services' name
    }
  }
}

namespace Siemens.OptiClient.Base.UserProfiles
{
  /// <summary>
  /// The device the user's profile makes outgoing calls with.
  /// </summary>
  public enum PreferredWayFromProfileEnum
  {
    RTA_DEVICE,
    SOFTPHONE,
    DESKTOP_PHONE
  }
}

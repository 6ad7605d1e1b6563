namespace Siemens.OptiClient.Serialization
{
  /// <summary>
  /// Which users may change an option page.
  /// </summary>
  public enum EnabledModes
  {
    EnabledGroup,
    RegisteredUsers,
    LocalAndLoggedIn,
    PHONE,
    RequiresOnline
  }
}

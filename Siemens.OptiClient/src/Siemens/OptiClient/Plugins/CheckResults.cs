namespace Siemens.OptiClient.Plugins
{
  /// <summary>
  /// What an update check found.
  /// </summary>
  public enum CheckResults
  {
    NoUpdate,
    UpdateAvailable,
    UpdateIsBeta,
    Error
  }
}

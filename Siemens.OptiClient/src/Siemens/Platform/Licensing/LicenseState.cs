namespace Siemens.Platform.Licensing
{
  /// <summary>
  /// Whether a feature may run: only Activated, Active, Licensed, Valid, Ok and Passed let it.
  /// </summary>
  public enum LicenseState
  {
    Missing,
    NotSupported,
    FeatureNotSupported,
    Expired,
    LicenseInvalid,
    LicenseNotFound,
    Activated,
    Active,
    Licensed,
    Valid,
    Ok,
    Passed,
    // the names Elmerio.OptiClient.ServletServices uses
    Invalid = LicenseInvalid,
    NotInstalled = LicenseNotFound
  }
}

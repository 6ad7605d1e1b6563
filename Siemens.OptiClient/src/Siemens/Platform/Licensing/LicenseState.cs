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
    // the servlet services' (087) names
    Invalid = LicenseInvalid,
    NotInstalled = LicenseNotFound
  }
}

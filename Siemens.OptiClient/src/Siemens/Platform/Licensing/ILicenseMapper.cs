namespace Siemens.Platform.Licensing
{
  using System;

  /// <summary>
  /// A part's map from feature ids to the licence keys that allow them, and the licence service
  /// that part brings.
  /// </summary>
  public interface ILicenseMapper
  {
    string[] GetLicenseKeys(string featureId);

    Type LicenseServiceProviderType { get; }
  }
}

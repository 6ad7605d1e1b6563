namespace Siemens.Platform.Licensing
{
  /// <summary>
  /// Grants or refuses the licences of the features.
  /// </summary>
  public interface ILicenseService
  {
    License RequestLicense(string featureId);

    void ReleaseLicense(License license);
  }
}

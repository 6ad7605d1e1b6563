namespace Siemens.Platform.Licensing
{
  using System.Collections.Generic;
  using Siemens.Platform.Services;

  /// <summary>
  /// A licence service the platform runs: it is given the mappers of the loaded parts.
  /// </summary>
  public interface ILicenseServiceProvider : ILicenseService, IServiceProvider
  {
    List<ILicenseMapper> LicenseMapper { get; }
  }
}

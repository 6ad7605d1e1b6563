/*
 * Level a License carries; No, the first member, is the default.
 */
namespace Siemens.Platform.Licensing
{
  public enum LicenseLevel
  {
    No,
    Limited,
    Profile,
    Team
  }
}

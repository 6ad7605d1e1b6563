/*
 * Abstract base for the service that gives the user's own data: display and domain names, user id,
 * own contact, time zone and current location. A provider implements every member; this class
 * holds no state of its own.
 */
namespace Siemens.OptiClient.UserData
{
  using Siemens.Collections.Generic;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Common.Commands;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// The user's own data: the own contact, names, time zone and the locations the user can set.
  /// </summary>
  public abstract class UserDataService : Service
  {
    protected UserDataService(Plugin plugin, string sId, string sText)
      : base(plugin, sId, sText)
    {
    }

    /// <summary>
    /// Takes no argument, so the provider decides which time zone to set.
    /// </summary>
    public abstract void SetOwnTimeZone();

    public abstract bool IsLocationListFilled();

    public abstract string GetUserDisplayName();

    public abstract string GetUserDomainName();

    public abstract string GetUserId();

    public abstract Contact GetOwnContact();

    public abstract string GetOwnCurrentLocation();

    /// <summary>
    /// Pairs with GetOwnCurrentLocation.
    /// </summary>
    public abstract void SetOwnCurrentLocation(string sCurrentLocation);

    public abstract CommandManager UserDataManager { get; }

    public abstract List<string> Location { get; }
  }
}

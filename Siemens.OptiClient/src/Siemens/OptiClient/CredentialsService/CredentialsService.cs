namespace Siemens.OptiClient.CredentialsService
{
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// What the other parts need to reach the server as the user: the logon, the security token
  /// and the web addresses of the server's features.
  /// </summary>
  public abstract class CredentialsService : Service
  {
    protected CredentialsService(Plugin plugin, bool bIsConnected)
      : base(plugin, "CredentialsService", "CredentialsService", bIsConnected)
    {
    }

    public abstract LoginParameter LoginParameter { get; }

    public abstract string SecurityToken { get; }

    /// <summary>
    /// The web address of the feature ("Main.Sub"); null when the provider knows none.
    /// </summary>
    public virtual string GetWebAccessAddress(string sFeatureId)
    {
      return null;
    }
  }
}
